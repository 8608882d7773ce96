// Stands in for the Unity engine (UnityEngine.EventSystems): a plain replacement that lets the project's code run outside Unity.
// No device sends input here; a click reaches a Button when code calls its OnPointerClick.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public struct RaycastResult
    {
        public Vector3 worldPosition { get; set; }
    }

    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0
        }

        public PointerEventData(EventSystem eventSystem)
        {
        }

        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public InputButton button { get; set; }
    }

    /// <summary>Base of the UI components: the frame loop calls these virtual messages.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
    }

    public class StandaloneInputModule : UIBehaviour
    {
    }
}
