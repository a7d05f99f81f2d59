/*
 * Reads the login form each frame and moves focus from username to password on Tab. On Return or
 * the login button it validates the input, shows a notification for rejected input, and otherwise
 * stores the SHA512 hash of the password.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingController : MonoBehaviour
{
    [Space]
    public GameObject notificationCanvasObject;
    [Space]
    public NotificationCanvas notificationCanvas;
    [Space]
    public GameObject usernameField;
    [Space]
    public GameObject passwordField;
    [Space]
    public GameObject loginButton;
    [Space]
    public GameObject canvasConfirmButton;
    private string _username = "";
    private string _password = "";
    private string _hashPassword = "";
    private bool isLogin;
    private bool isInvalid;

    // Use this for initialization
    void Start()
    {
        loginButton.GetComponent<Button>().onClick.AddListener(LoginCommand);
        notificationCanvas.confirmButton.GetComponent<Button>().onClick.AddListener(CloseCommand);
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so LoginCommand and GetUsername see the current field text.
        _username = usernameField.GetComponent<InputField>().text;
        _password = passwordField.GetComponent<InputField>().text;

        if (Input.GetKeyDown(KeyCode.Tab) && usernameField.GetComponent<InputField>().isFocused)
        {
            passwordField.GetComponent<InputField>().Select();
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            LoginCommand();
        }
    }

    void LoginCommand()
    {
        // Validation stops at the first failure; empty text in either field is reported before the
        // length rule.
        if (_username == "" || _password == "")
        {
            notificationCanvas.notificationText.text = "Invalid or empty input!";
            isInvalid = true;
            notificationCanvasObject.SetActive(isInvalid);
            return;
        }
        // Passwords shorter than 5 characters are rejected: "abcd" fails here and "abcde" passes.
        if (_password.Length < 5)
        {
            notificationCanvas.notificationText.text = "Password must be greater than 5 characters!";
            isInvalid = true;
            notificationCanvasObject.SetActive(isInvalid);
            return;
        }
        _hashPassword = HashHelper.ReturnHash(_password, HashHelper.HashType.SHA512);
    }

    void CloseCommand()
    {
        // After a rejection isInvalid is true, so the confirm button hides the notification.
        notificationCanvasObject.SetActive(!isInvalid);
    }

    public string GetUsername
    {
        get { return _username; }
    }
}
