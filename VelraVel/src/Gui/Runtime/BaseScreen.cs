using UnityEngine;
using UnityEngine.Events;

namespace VelraVel.Gui.Runtime
{
    /// <summary>
    /// A screen of the UI, shown and hidden by activating its GameObject; the transitions are done at once.
    /// </summary>
    public class BaseScreen : MonoBehaviour
    {
        [SerializeField] private UnityEvent _onFinishTransitionIn = new UnityEvent();
        [SerializeField] private UnityEvent _onBeginTransitionOut = new UnityEvent();

        /// <summary>
        /// Raised when the screen has been shown.
        /// </summary>
        public UnityEvent OnFinishTransitionIn => _onFinishTransitionIn;

        /// <summary>
        /// Raised when the screen starts to hide.
        /// </summary>
        public UnityEvent OnBeginTransitionOut => _onBeginTransitionOut;

        /// <summary>
        /// Whether the screen is shown.
        /// </summary>
        public bool IsActive => gameObject.activeSelf;

        /// <summary>
        /// Shows the screen, then raises <see cref="OnFinishTransitionIn"/>.
        /// </summary>
        public virtual void Show()
        {
            gameObject.SetActive(true);
            _onFinishTransitionIn.Invoke();
        }

        /// <summary>
        /// Raises <see cref="OnBeginTransitionOut"/>, then hides the screen.
        /// </summary>
        public virtual void Hide()
        {
            _onBeginTransitionOut.Invoke();
            gameObject.SetActive(false);
        }
    }
}
