using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// Interacts with IMenuScreen via TransitionToNextScreen(Utils.Menus) or TransitionToPreviousScreen()
    /// </summary>
    public class MenuButton : MonoBehaviour
    {
        public bool isBackButton;
        public Utils.Menus targetMenu;
        /// <summary>
        /// Resolved once in Start, so the button must already be placed under its screen by then.
        /// </summary>
        IMenuScreen parentScreen;

        // Start is called before the first frame update
        void Start()
        {
            // Searches this object and its parents, so the nearest IMenuScreen up the hierarchy is
            // used.
            parentScreen = GetComponentInParent<IMenuScreen>();
            if (parentScreen == null)
                Debug.LogError("IMenuScreen was not found. One of the MenuButton parents needs to have an IMenuScreen component");
        }



        /// <summary>
        /// Meant to be wired to a button's onClick. If no IMenuScreen was found in Start, this
        /// throws.
        /// </summary>
        public void Transition()
        {
            // A back button always goes to the previous screen; targetMenu is then ignored.
            if (isBackButton)
            {
                parentScreen.TransitionToPreviousScreen();
                return;
            }
            parentScreen.TransitionToNextScreen(targetMenu);
        }
    }
