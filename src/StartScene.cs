/*
 * Reads the A, B and X buttons and switches scenes based on the active scene's name. A and X act
 * only in Menu. B quits from Menu and returns to Menu from any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScene : MonoBehaviour
{

    public string level;
    // Update is called once per frame
    void Update()
    {
        // The else-if chain handles only one button per frame, checking A first.
        if (Input.GetButtonDown("A"))
        {
            if (SceneManager.GetActiveScene().name.Equals("Menu"))
                SceneManager.LoadScene("Game");

        }
        else if (Input.GetButtonDown("B"))
        {

            if (SceneManager.GetActiveScene().name.Equals("Menu"))
                ExitGame();
            else
                SceneManager.LoadScene("Menu");
        }
        else if (Input.GetButtonDown("X"))
        {
            if (SceneManager.GetActiveScene().name.Equals("Menu"))
                SceneManager.LoadScene("Credits");
        }
    }

    public void LoadScene()
    {
        // An empty level string loads nothing.
        if (level.Length != 0)
            SceneManager.LoadScene(level);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
