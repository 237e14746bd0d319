using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handlers for menu scenes; each scene must be in the build list to load by name.
/// </summary>
public class ToGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayGame()
    {
        SceneManager.LoadScene("CityScene");
    }

    public void AboutScreen1()//info
    {
        SceneManager.LoadScene("InfoScene");
    }

    public void AboutScreen2()//info2
    {
        SceneManager.LoadScene("InfoScene2");
    }

    public void MenuScreen()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void QuitGame()
    {
        // Quit does nothing in the editor, so the log shows that the button was pressed.
        Application.Quit();
        Debug.Log("Quit!");
    }
}
