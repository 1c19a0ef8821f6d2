/*
 * Sign-up screen in Unity: the sign-up action sends the id and password fields to the backend's
 * custom sign-up call and loads the nickname scene on success, while Escape returns to the
 * previous build index.
 */
using LitJson;
using BackEnd;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SignUpScript : MonoBehaviour
{
    ModalPanel modalPanel;

    public InputField customid;
    public InputField custompw;

    int sceneIdx;

    void Awake()
    {
        modalPanel = ModalPanel.Instance();
    }

    void Start()
    {
        Screen.SetResolution(Screen.width, Screen.height, true);

        // Cached once so Update can step back by build index.
        sceneIdx = SceneManager.GetActiveScene().buildIndex;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(sceneIdx - 1);
        }
    }

    public void SignUp()
    {
        string id = customid.text;
        string pw = custompw.text;

        BackendReturnObject BRO = Backend.BMember.CustomSignUp(id, pw, string.Empty);
        Debug.Log(BRO);

        if (BRO.IsSuccess())
        {
            SceneManager.LoadScene("ChatTest-nickname");
            Debug.Log("signup success");
        }
        else
        {
            // Failure leaves the player on this screen.
            SignUpFailed();
        }
    }

    void SignUpFailed()
    {
    }
}
