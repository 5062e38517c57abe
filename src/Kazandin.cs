/*
 * Counts flowers and handles the win. Other scripts call CicekEkle once per flower, which updates
 * the counter text, and reaching toplamGerekliCicek wins at once. Standing in a "Finsih"-tagged
 * trigger also lets E win when enough flowers are held. Winning hides the prompt and shows the
 * panel, then freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Kazandin : MonoBehaviour
{
    public GameObject kazanmaPanel;
    public GameObject eTusYazisi;
    /// <summary>
    /// With the default 3, the third CicekEkle call raises cicekSayisi to 3 and calls Kazan.
    /// </summary>
    public int toplamGerekliCicek = 3;

    private int cicekSayisi = 0;
    private bool finishAlaniIcineGirdi = false;
    private bool kazandiMi = false;

    public Text cicekMiktar;


    void Update()
    {
        if (finishAlaniIcineGirdi && Input.GetKeyDown(KeyCode.E))
        {
            // With too few flowers, E only writes a log line.
            if (cicekSayisi >= toplamGerekliCicek)
            {
                Kazan();
            }
            else
            {
                Debug.Log("Henüz yeterli çiçek yok!");
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Finsih"))
        {
            finishAlaniIcineGirdi = true;

            if (eTusYazisi != null)
                eTusYazisi.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Finsih"))
        {
            finishAlaniIcineGirdi = false;

            if (eTusYazisi != null)
                eTusYazisi.SetActive(false);
        }
    }

    public void CicekEkle()
    {
        // After a win, more flowers are ignored, so the counter text stays at the winning value.
        if (kazandiMi) return;

        cicekSayisi++;
        // cicekMiktar has no null check and must be assigned.
        cicekMiktar.text = cicekSayisi.ToString();

        Debug.Log("Çiçek sayısı: " + cicekSayisi);

        if (cicekSayisi >= toplamGerekliCicek)
        {
            Kazan();
        }
    }

    private void Kazan()
    {
        // 🔥 HEMEN KİLİTLE (EN KRİTİK YER)
        if (kazandiMi) return; // eğer zaten kazandıysa çık

        // Set before any UI work, so later calls from CicekEkle or Update return at the guard
        // above.
        kazandiMi = true;

        Debug.Log("Tebrikler! Oyunu kazandın.");

        if (eTusYazisi != null)
            eTusYazisi.SetActive(false);

        if (kazanmaPanel != null)
        {
            kazanmaPanel.SetActive(true);
            // Time is frozen only when the panel exists, and it stays at 0 across scene loads
            // until something sets it back.
            Time.timeScale = 0f;
        }
    }
}
