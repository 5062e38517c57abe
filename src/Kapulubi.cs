/*
 * Gives the player one flower through dialogue. While a "Player"-tagged collider is inside the
 * trigger, E opens the panel. The first press adds a flower to Kazandin, and later presses only
 * show another line. Leaving hides the prompt and the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Kapulubi : MonoBehaviour
{
    public GameObject eTusYazisi;
    public GameObject diyalogPanel;
    public Text diyalogMetni;

    public Kazandin kazandinScript;

    private bool oyuncuYakin = false;
    /// <summary>
    /// Never reset here, so the flower is granted once for the life of this component, even after
    /// leaving and coming back.
    /// </summary>
    private bool cicekVerildi = false;

    void Update()
    {
        if (oyuncuYakin && Input.GetKeyDown(KeyCode.E))
        {
            // The UI fields have no null checks here, so all of them must be assigned.
            diyalogPanel.SetActive(true);

            // 👇 İlk seferlik diyalog
            if (!cicekVerildi)
            {
                diyalogMetni.text = "Ben o çiçeğe gettim gettim.";

                // ✅ Çiçek ver
                kazandinScript.CicekEkle();

                cicekVerildi = true;
            }
            else
            {
                diyalogMetni.text = "Yavaş lan gaç tane alıyon!.";
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            oyuncuYakin = true;
            eTusYazisi.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            oyuncuYakin = false;
            eTusYazisi.SetActive(false);
            diyalogPanel.SetActive(false);
        }
    }
}
