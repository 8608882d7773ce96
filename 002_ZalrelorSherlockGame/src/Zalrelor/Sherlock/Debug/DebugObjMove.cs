/*
 * Drives an object from the keyboard axes on every physics step, for testing in an isometric
 * scene. If a character view is found among the children, horizontal input turns the character and
 * positive vertical input walks it along its facing, with MoveStart and MoveEnd called when
 * movement begins and stops. 3D characters turn smoothly, while other characters snap between iso
 * directions once more than 45 degrees of turn has built up. Without a character view, the
 * IsoObject position is shifted directly by the axes. Holding Left Shift multiplies speed by
 * shiftModificator.
 */
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Character;
using Zalrelor.Sherlock.Game.View.Iso;
using IsoTools;
using UnityEngine;

namespace Zalrelor.Sherlock.Debug
{
    public class DebugObjMove : MonoBehaviour
    {
        public float speed = 1f;
        public float shiftModificator = 2;

        /// <summary>
        /// True if the previous FixedUpdate had movement input. It makes MoveStart and MoveEnd fire
        /// only when the state changes.
        /// </summary>
        bool _moving;

        /// <summary>
        /// Turn built up by non-3D characters between direction snaps, reset to 0 after each snap.
        /// </summary>
        float _deltaAngle = 0f;

        void FixedUpdate()
        {
            var isoObject = GetComponent<IsoObject>();
            if (isoObject != null)
            {
                var hor = Input.GetAxis("Horizontal");
                var ver = Input.GetAxis("Vertical");

                var spd = speed;
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    spd *= shiftModificator;
                }
                

                var isoCharacter = GetComponentInChildren<IIsoCharacterView>();
                if (isoCharacter != null)
                {
                    var haveHor = !Mathf.Approximately(hor, 0f);
                    // Only positive vertical input counts, so backward input neither moves the
                    // character nor starts the walk.
                    var haveVer = !Mathf.Approximately(ver, 0f) && ver > 0f;
                    var move = haveHor || haveVer;
                    
                    if (move)
                    {
                        if (!_moving)
                        {
                            isoCharacter.MoveStart(null, 1f);
                        }

                        // The turn rate is spd*180 degrees per second, signed by hor alone; for
                        // example, speed 1 with a fixed step of 0.02 gives 3.6 degrees per step.
                        // Inside FixedUpdate, Time.deltaTime is the fixed timestep. The sign is -1
                        // when hor is 0, but delta is only applied when haveHor is true.
                        float delta = spd * Time.deltaTime * 360f * (hor > 0 ? 1 : -1) * .5f;
                        
                        float angle;
                        
                        
                        if (isoCharacter is IIsoCharacter3DView)
                        {
                            angle = TransformUtil.IsoAngleByRotation(isoCharacter.rotation);
                            if (haveHor)
                            {
                                angle += delta;
                                isoCharacter.rotation = TransformUtil.RotationByIsoAngle(angle);
                            }
                        }
                        else
                        {
                            angle = IsoDirectionUtil.GetAngle(isoCharacter.isoDirection);
                            if (haveHor)
                            {
                                _deltaAngle += delta;
                                // At 3.6 degrees per step, the total passes 45 on the 13th step
                                // (46.8), and the direction then snaps to the one nearest angle
                                // plus that total.
                                if (Mathf.Abs(_deltaAngle) > 45f)
                                {
                                    isoCharacter.isoDirection = IsoDirectionUtil.ByAngle(angle + _deltaAngle);
                                    angle = IsoDirectionUtil.GetAngle(isoCharacter.isoDirection);

                                    _deltaAngle = 0f;
                                }
                            }
                        }

                        if (haveVer)
                        {
                            // Converts (45 - angle) degrees to radians, so angle 45 gives a
                            // direction of (1, 0) along +x.
                            var iso = (45f - angle) / 180f * System.Math.PI;
                            var dir = new Vector3((float) System.Math.Cos(iso), (float) System.Math.Sin(iso));

                            isoCharacter.isoPosition = isoCharacter.isoPosition + dir * spd * isoCharacter.speedMove * Time.deltaTime;
                        }
                    }
                    else if (_moving)
                    {
                        isoCharacter.MoveEnd();
                    }

                    _moving = move;
                }
                else
                {
                    // Vertical input maps to x and horizontal input to negative y. The step is
                    // spd*0.1 per physics step and is not scaled by deltaTime.
                    var move = new Vector3(ver, -hor, 0f);
                    isoObject.position += move * spd * 0.1f;
                }
            }
            else
            {
                UnityEngine.Debug.LogWarning("DebugObjMove work only with IsoObject");
            }
        }
    }
}
