/*
 * Button handlers for start and quit. Start resets timeScale first, because a win or pause can
 * leave it at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
   public void StartGame()
    {
        Time.timeScale = 1f; // 🔥 Önemli
        SceneManager.LoadScene("StoryScene");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
