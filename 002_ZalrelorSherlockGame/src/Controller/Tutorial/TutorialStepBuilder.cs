/*
 * Collects the parts of one tutorial step before CreateStep hands them to the model factory. Those
 * parts are cover holes over UI elements or game field cell blocks, at most one arrow, at most one
 * hint text with its computed position, a skip flag, and at most one completion trigger. Order
 * matters: text placed relative to a highlight anchors to the most recently added hole, so the
 * highlight must come first. UI elements are found through the UI controller's view, and field
 * highlights through the game view's field view; a missing view throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions;
using Zalrelor.Sherlock.Game.Model.Tutorial.Pieces;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.Tutorial;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    public class TutorialStepBuilder : Disposable, ITutorialStepBuilder
    {
        /// <summary>
        /// Splits element paths when GetUIComponent searches by path (used by CompleteOnUITrigger).
        /// </summary>
        private const char PATH_SEPARATOR = '/';
        private IUIController _uiController;

        private IGameController _gameController;

        private ITutorialModelFactory _modelFactory;

        /// <summary>
        /// Nullable so AddArrow can tell whether an arrow was already added.
        /// </summary>
        private TutorialArrowData? _arrow;
        /// <summary>
        /// Created on the first hole; it stays null when the step has no highlights, and CreateStep
        /// then passes a null array.
        /// </summary>
        private IList<FillCoverHole> _holes;

        /// <summary>
        /// Null means no text yet; AddText refuses a second text.
        /// </summary>
        private string _localizedText;
        private TutorialHintPositionData _hintPosition;
        private bool _isCanSkip;
        private ITrigger _completeTrigger;

        /// <summary>
        /// All three dependencies are required and checked here.
        /// </summary>
        public TutorialStepBuilder(
            [NotNull] IUIController uiController,
            [NotNull] IGameController gameController,
            [NotNull] ITutorialModelFactory modelFactory)
        {
            if (uiController == null)
                throw new ArgumentNullException(nameof(uiController));

            if (modelFactory == null)
                throw new ArgumentNullException(nameof(modelFactory));

            _uiController = uiController;
            _gameController = gameController ?? throw new ArgumentNullException(nameof(gameController));
            _modelFactory = modelFactory;
        }

        #region ITutorialStepBuilder

        public void CanSkip()
        {
            _isCanSkip = true;
        }

        /// <summary>
        /// The element is looked up by plain name. The hole takes the element's own corner radius,
        /// and an arrow is added only for a direction other than None.
        /// </summary>
        public void AddHighlight(TutorialHighlightUIElement data)
        {
            var target = GetUIComponent<ITutorialTargetObject>(data.elementName, nameof(data));

            var highlightRect = GetHighlightRect(target);
            AddHole(highlightRect, data.isBlockRaycasts, target.cornersRadius);

            if (data.arrowDirection != Direction2D45.None)
            {
                var pos = GetArrowPosition(highlightRect, data.arrowDirection);
                AddArrow(pos, data.arrowDirection);
            }
        }

        /// <summary>
        /// Converts the block's min and max field points to view space; when min equals max, one
        /// conversion serves both corners. The rectangle is widened by halfCellSize on every side.
        /// </summary>
        public void AddHighlight(TutorialHighlightCellBlock data)
        {
            var fieldView = RequireFieldView("Can't add game field highlight");

            var min = data.min;
            var max = data.max;

            var minPoint = fieldView.FieldPointToView(min);

            var otherPoint = min == max
                ? minPoint
                : fieldView.FieldPointToView(max);

            // Example: minPoint (0,0) and otherPoint (2,-3) give left -0.56, right 2.56, top 0.56,
            // bottom -3.56. Since bottom < top, they swap, and MinMaxRect(-0.56, -3.56, 2.56,
            // 0.56) yields x from -0.56 to 2.56 and y from -3.56 to 0.56.
            var halfCellSize = 0.56f;
            var left = minPoint.x - halfCellSize;
            var right = otherPoint.x + halfCellSize;
            var top = minPoint.y + halfCellSize;
            var bottom = otherPoint.y - halfCellSize;

            if (right < left)
                Swap(ref left, ref right);

            if (bottom < top)
                Swap(ref top, ref bottom);

            var highlightRect = Rect.MinMaxRect(left, top, right, bottom);
            // Only a warning; the degenerate hole is still added.
            if (highlightRect.width <= 0 || highlightRect.height <= 0)
            {
                ULog.Warn("Invalid highlight rect: " + highlightRect + ", data: " + data);
            }

            AddHole(highlightRect, data.isBlockRaycasts);

            if (data.arrowDirection != Direction2D45.None)
            {
                var pos = GetArrowPosition(highlightRect, data.arrowDirection);
                AddArrow(pos, data.arrowDirection);
            }
        }

        /// <summary>
        /// Text is mandatory and allowed once per step. ScreenCenter uses the whole UI bounds with
        /// the shift as the alignment direction. Highlight uses the strip between the last hole and
        /// the UI edge on the shift side, and takes alignment from the opposite of the shift.
        /// </summary>
        public void AddText(TutorialText data)
        {
            if (string.IsNullOrEmpty(data.localizedText))
                throw new ArgumentException($"Text is null or empty", nameof(data));

            // The text is stored before its position is computed, so a throw below leaves the text
            // set.
            if (_localizedText != null)
                throw new InvalidOperationException("Text already defined for this step");

            _localizedText = data.localizedText;

            var uiBounds = RequireUI("Can't calculate text position").GetBounds();
            Rect bounds;
            Direction2D45 direction;
            switch (data.positionRelative)
            {
                case TutorialHintPositionRelative.ScreenCenter:
                    bounds = uiBounds;
                    direction = data.positionShift;
                    break;
                case TutorialHintPositionRelative.Highlight:
                    if (_holes == null || _holes.Count == 0)
                        throw new InvalidOperationException("There is no highlights for position text panel. " +
                                                            $"Text <{data.localizedText}>.");

                    var hole = _holes.Last();
                    bounds = GetRelativeRect(uiBounds, hole.rect, data.positionShift);
                    direction = data.positionShift.GetOpposite();
                    break;
                default:
                    throw new ArgumentException($"Invalid text position relative value: <{data.positionRelative}>",
                        nameof(data));
            }

            direction.GetAlignByShiftDirection(out var horizontalAlign, out var verticalAlign);

            _hintPosition = new TutorialHintPositionData(bounds, horizontalAlign, verticalAlign);
        }

        /// <summary>
        /// The element path is split on PATH_SEPARATOR, and a missing element throws
        /// ArgumentException.
        /// </summary>
        public void CompleteOnUITrigger(TutorialCompleteOnUITrigger data)
        {
            var trigger = GetUIComponent<ITrigger>(data.elementPath, nameof(data), true);
            SetCompleteTrigger(trigger);
        }

        /// <summary>
        /// Swap and field idle triggers come from the game controller; like the UI trigger, they go
        /// through SetCompleteTrigger, which allows only one per step.
        /// </summary>
        public void CompleteOnSwap(TutorialCompleteOnSwapTrigger data)
        {
            SetCompleteTrigger(_gameController.swapTrigger);
        }

        public void CompleteOnFieldIdle(TutorialCompleteOnFieldIdleTrigger data)
        {
            SetCompleteTrigger(_gameController.fieldIdleTrigger);
        }

        /// <summary>
        /// With no arrow, a default TutorialArrowData is passed. Without AddText, the text is null
        /// and the position is default. The builder keeps its state after this call.
        /// </summary>
        public ITutorialStep CreateStep()
        {
            var arrow = _arrow ?? new TutorialArrowData();

            return _modelFactory.CreateStep(
                _localizedText, _hintPosition, arrow, _holes?.ToArray(), _isCanSkip, _completeTrigger);
        }

        protected override void DoManagedDispose()
        {
            _gameController = null;
            _uiController = null;
            _modelFactory = null;
            _isCanSkip = false;
            _arrow = null;
            _holes = null;
            _hintPosition = default(TutorialHintPositionData);
            _localizedText = null;
            _completeTrigger = null;
        }

        #endregion

        private void SetCompleteTrigger(ITrigger trigger)
        {
            if (_completeTrigger == null)
            {
                _completeTrigger = trigger;
            }
            else
            {
                throw new InvalidOperationException(
                    $"Complete condition has been added already! (completeTrigger: {_completeTrigger}, trigger: {trigger})");
            }
        }

        /// <summary>
        /// One arrow per step: a second call throws. A None direction is logged and ignored,
        /// although the callers here already filter out None.
        /// </summary>
        private void AddArrow(Vector2 position, Direction2D45 direction)
        {
            if (_arrow != null)
                throw new InvalidOperationException(
                    "Can't add highlight with arrow, only 1 arrow for step supported");

            if (direction == Direction2D45.None)
            {
                ULog.Error($"{nameof(TutorialStepBuilder)} - Trying to add arrow with None direction");
                return;
            }

            _arrow = new TutorialArrowData(position, direction);
        }

        /// <summary>
        /// The default radius -1 is used for field cell highlights, which pass no radius.
        /// </summary>
        private void AddHole(Rect rect, bool blocksRaycasts, float radius = -1)
        {
            if (_holes == null)
                _holes = new List<FillCoverHole>();

            _holes.Add(new FillCoverHole(rect, blocksRaycasts, radius));
        }

        /// <summary>
        /// Lookup failure is detected by comparing with default(TComponent), which is null for
        /// interface types. It then throws ArgumentException tagged with the caller's argument
        /// name.
        /// </summary>
        [NotNull]
        private TComponent GetUIComponent<TComponent>(string name, string argumentName, bool searchByPath = false)
        {
            var ui = RequireUI($"Can't start search element <{name}>");
            TComponent component;
            if (searchByPath)
            {
                var cs = name.Split(PATH_SEPARATOR);
                component = ui.GetElement<TComponent>(cs);
            }
            else
            {
                component = ui.GetElement<TComponent>(name);
            }

            if (Equals(component, default(TComponent)))
            {
                throw new ArgumentException(
                    $"UI element with {(searchByPath ? "path" : "name")} <{name}> and type <{typeof(TComponent)}> " +
                    "is not found (may be it's inactive?.",
                    argumentName);
            }

            return component;
        }

        private Rect GetHighlightRect(ITutorialTargetObject target)
        {
            return target.GetBounds();
        }

        /// <summary>
        /// Moves the rectangle center by half its width and height according to direction. Example:
        /// center (10,10), width 4, height 2, Right gives (8,10), the midpoint of the left edge.
        /// The result then goes through the point overload with offset.
        /// </summary>
        private Vector2 GetArrowPosition(Rect highlightRect, Direction2D45 direction, float offset = 0)
        {
            var shiftedPoint = ShiftPoint(highlightRect.center, direction, highlightRect.width * .5f,
                highlightRect.height * .5f);
            return GetArrowPosition(shiftedPoint, direction, offset);
        }

        /// <summary>
        /// All callers here use offset 0, so the point comes back unchanged.
        /// </summary>
        private Vector2 GetArrowPosition(Vector2 highlightPoint, Direction2D45 direction, float offset = 0)
        {
            return ShiftPoint(highlightPoint, direction, offset, offset);
        }

        /// <summary>
        /// Each side named in the direction reverses that axis. Left adds +shiftX, Right adds
        /// -shiftX, Bottom adds +shiftY and Top adds -shiftY, and an unnamed axis gets 0. Example:
        /// RightTop gives (-shiftX, -shiftY). None or unknown values add nothing and log an error.
        /// </summary>
        private Vector2 ShiftPoint(Vector2 point, Direction2D45 direction, float shiftX, float shiftY)
        {
            var x = shiftX;
            var y = shiftY;
            switch (direction)
            {
                case Direction2D45.Bottom:
                    x = 0;
                    break;
                case Direction2D45.RightBottom:
                    x = -x;
                    break;
                case Direction2D45.Right:
                    x = -x;
                    y = 0;
                    break;
                case Direction2D45.Left:
                    y = 0;
                    break;
                case Direction2D45.Top:
                    x = 0;
                    y = -y;
                    break;
                case Direction2D45.RightTop:
                    x = -x;
                    y = -y;
                    break;
                case Direction2D45.LeftTop:
                    y = -y;
                    break;
                case Direction2D45.LeftBottom:
                    break;
                default:
                    x = 0;
                    y = 0;
                    ULog.Error($"ShiftPoint - Unsupported direction <{direction}>");
                    break;
            }

            return point + new Vector2(x, y);
        }

        /// <summary>
        /// CallerMemberName fills caller, so the exception names the public method that needed the
        /// UI.
        /// </summary>
        private IUserInterfaceView RequireUI(string failMessage = null, [CallerMemberName] string caller = null)
        {
            var result = _uiController.uiView;
            if (result == null)
                throw new InvalidOperationException($"{caller}: UI view is null. {failMessage ?? string.Empty}");

            return result;
        }

        private IGameView RequireGameView(string failMessage = null, [CallerMemberName] string caller = null)
        {
            var result = _gameController.view;
            if (result == null)
                throw new InvalidOperationException($"{caller}: " +
                                                    $"Game view is null. {failMessage ?? string.Empty}");

            return result;
        }

        /// <summary>
        /// The game view is checked first, with the same message and caller passed through.
        /// </summary>
        private IFieldView RequireFieldView(string failMessage = null, [CallerMemberName] string caller = null)
        {
            var result = RequireGameView(failMessage, caller).fieldView;
            if (result == null)
                throw new InvalidOperationException($"{caller}: " +
                                                    $"Field view is null. {failMessage ?? string.Empty}");

            return result;
        }

        /// <summary>
        /// Returns the strip of parentRect lying beyond childRect on the shift side. Example:
        /// parent (0,0)-(100,50), child (40,20)-(60,30), Top gives (40,30)-(60,50), and LeftTop
        /// gives (0,30)-(40,50). None, or any value not listed, returns the child rect unchanged.
        /// </summary>
        private Rect GetRelativeRect(Rect parentRect, Rect childRect, Direction2D45 shift)
        {
            var parentLeft = parentRect.xMin;
            var parentBottom = parentRect.yMin;
            var parentRight = parentRect.xMax;
            var parentTop = parentRect.yMax;

            var left = childRect.xMin;
            var bottom = childRect.yMin;
            var right = childRect.xMax;
            var top = childRect.yMax;

            switch (shift)
            {
                case Direction2D45.Top:
                    bottom = top;
                    top = parentTop;
                    break;
                case Direction2D45.LeftTop:
                    right = left;
                    left = parentLeft;
                    bottom = top;
                    top = parentTop;
                    break;
                case Direction2D45.Left:
                    right = left;
                    left = parentLeft;
                    break;
                case Direction2D45.LeftBottom:
                    right = left;
                    left = parentLeft;
                    top = bottom;
                    bottom = parentBottom;
                    break;
                case Direction2D45.Bottom:
                    top = bottom;
                    bottom = parentBottom;
                    break;
                case Direction2D45.RightBottom:
                    left = right;
                    right = parentRight;
                    top = bottom;
                    bottom = parentBottom;
                    break;
                case Direction2D45.Right:
                    left = right;
                    right = parentRight;
                    break;
                case Direction2D45.RightTop:
                    left = right;
                    right = parentRight;
                    bottom = top;
                    top = parentTop;
                    break;

                case Direction2D45.None:
                    break;
            }

            return Rect.MinMaxRect(left, bottom, right, top);
        }

        private void Swap<T>(ref T a, ref T b)
        {
            var temp = a;
            a = b;
            b = temp;
        }
    }
}
