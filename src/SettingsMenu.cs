using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsMenu : MonoBehaviour
{
    public GameObject settingsPanel;
    private bool isOpen;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles; timeScale follows the panel so the game is paused while it is open.
            isOpen = !isOpen;
            settingsPanel.SetActive(isOpen);

            if (isOpen)
            {
                Time.timeScale = 0; 
            }
            else
            {
                Time.timeScale = 1; 
            }
        }
    }

    public void ReturnToMainMenu()
    {
        SceneManager.LoadScene("GirisScene");
    }

    public void CloseSettings()
    {
        settingsPanel.SetActive(false);
        // Keeps isOpen in sync so the next Escape opens rather than closes.
        isOpen = false;
        Time.timeScale = 1;
    }
}
