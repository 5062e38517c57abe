/*
 * Lets the player pick up a touched flower with E. Entering a trigger tagged "Cicek" remembers
 * that flower and shows the prompt. Pressing E reports one flower to Kazandin, destroys the flower
 * and shows a dialogue line. Leaving hides the prompt and the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CicekToplayici : MonoBehaviour
{
    private GameObject aktifCicek;
    public Kazandin kazandinScript;

    public GameObject eTusYazisi;
    public GameObject diyalogPanel;
    public Text diyalogMetni;

    void Update()
    {
        if (aktifCicek != null && Input.GetKeyDown(KeyCode.E))
        {
            // kazandinScript has no null check, unlike the UI fields, so it must be assigned.
            kazandinScript.CicekEkle();

            Destroy(aktifCicek);
            // Cleared at once so later E presses do nothing until another flower is entered.
            aktifCicek = null;

            if (eTusYazisi != null) eTusYazisi.SetActive(false);

            // 🔥 Panel + Yazı
            if (diyalogPanel != null && diyalogMetni != null)
            {
                diyalogPanel.SetActive(true);
                diyalogMetni.text = "Bir çiçek daha topladın!";
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Cicek"))
        {
            // Only the last flower entered is kept, so with two overlapping flowers, only the
            // newest can be picked up.
            aktifCicek = other.gameObject;
            if (eTusYazisi != null) eTusYazisi.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Cicek"))
        {
            // Leaving a flower other than the remembered one changes nothing.
            if (other.gameObject == aktifCicek)
            {
                aktifCicek = null;

                if (eTusYazisi != null) eTusYazisi.SetActive(false);
                if (diyalogPanel != null) diyalogPanel.SetActive(false);
            }
        }
    }
}
