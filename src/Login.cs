/*
 * Drives the login form's keyboard use and loader animation. Tab moves focus to the control below
 * the current one and wraps back to the username field. Enter starts a login through the
 * LoginController on the "Main Camera" object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Login : MonoBehaviour {

	public Image clsBtnHolderBg;

    Animator animator;
    public GameObject loader;
    public Button loginButton;
	public InputField usernameField;
	public InputField passwordField;

    EventSystem system;

    void Start() {
        system = EventSystem.current;
        animator = loader.GetComponent<Animator>();
        // Start runs after the first OnEnable, so the login button is selected at launch.
        system.SetSelectedGameObject(loginButton.gameObject, new BaseEventData(system));
    }

    void OnEnable() {
        usernameField.Select();
        usernameField.ActivateInputField();
    }

    public void OnSignUp() {
		UIManager.Instance.signupPanel.SetActive(true);
	}

	public void EnableBtnHolderBg(bool enable) {
		clsBtnHolderBg.gameObject.SetActive(enable);
	}

    public void PlayLoaderAnim(){
        animator.gameObject.SetActive(true);
        // A zero transition time jumps straight to the loadersmall state instead of blending.
        animator.CrossFade("loadersmall", 0);
    }

    public void StopLoaderAnim(){
        animator.gameObject.SetActive(false);
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Tab)){
            if(system.currentSelectedGameObject) {
                Selectable next =  system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
                if(next != null) {
                    InputField inputfield = next.GetComponent<InputField>();
                    if(inputfield!= null) {
                        // A simulated pointer click makes the next InputField editable, because
                        // selection alone does not start text entry.
                        inputfield.OnPointerClick(new PointerEventData(system));
                    }

                    system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
                }
                else {
                    Debug.Log("next nagivation element not found");
                    // With no control below, focus goes back to the username field, so Tab cycles
                    // through the form.
                    OnEnable();
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown("enter")) {
            // Find looks up the camera by name on each key press, and it must carry a
            // LoginController.
            Aptitude.LoginController controller = GameObject.Find("Main Camera").GetComponent<Aptitude.LoginController>();
            controller.OnLoginButtonClick();
        }
    }
}
