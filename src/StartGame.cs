/*
 * Loads the scene named in sahneAdi, by default "OyunSahnesi", when OyunuBaslat is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
public string sahneAdi = "OyunSahnesi";
    public void OyunuBaslat()
    {
        SceneManager.LoadScene(sahneAdi);
    }
}
