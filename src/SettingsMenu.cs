/*
 * Escape toggles the settings panel. Opening saves timeScale and sets it to 0, and closing
 * restores the saved value. CloseSettings does the same close for a button. ReturnToMainMenu loads
 * "GirisScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsMenu : MonoBehaviour
{
    public GameObject settingsPanel;
    private bool isOpen;
    private float previousTimeScale = 1;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles; the game is paused while the panel is open, then set back as it was.
            isOpen = !isOpen;
            settingsPanel.SetActive(isOpen);

            if (isOpen)
            {
                // Saving matters when time is already 0, as after a win, so that closing does not
                // unfreeze the game.
                previousTimeScale = Time.timeScale;
                Time.timeScale = 0; 
            }
            else
            {
                Time.timeScale = previousTimeScale; 
            }
        }
    }

    public void ReturnToMainMenu()
    {
        // timeScale is not reset here, and MainMenu.StartGame sets it back to 1.
        SceneManager.LoadScene("GirisScene");
    }

    public void CloseSettings()
    {
        settingsPanel.SetActive(false);
        isOpen = false;
        Time.timeScale = previousTimeScale;
    }
}
