/*
 * Runs the main menu. It switches between the main, settings and shop panels, shows diamond, coin
 * and heart totals from PlayerPrefs and keeps them refreshed while enabled, and toggles sound. The
 * "Sound" preference is 1 for on and 0 for off. OnEnable applies it to AudioListener.volume and
 * the two icons, and SetSound flips it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public GameObject _mainPanel;
    public GameObject _settingsPanel;
    public GameObject _shopPanel;
    public Text _diamond;
    public Text _coin;
    public Text _heart;
    public Image _soundOn;
    public Image _soundOff;
    public GameObject shop2;

    void OnEnable()
    {
        
        // An unset key reads as 0, so sound starts off; any value other than 0 or 1 leaves the
        // volume and icons unchanged.
        int _sound = PlayerPrefs.GetInt("Sound");
        if (_sound == 0)
        {
            AudioListener.volume = 0;
            // _soundOn is shown while sound is off, and _soundOff while it is on.
            _soundOff.gameObject.SetActive(false);
            _soundOn.gameObject.SetActive(true);
        }
        if (_sound == 1)
        {
            AudioListener.volume = 1;
            _soundOff.gameObject.SetActive(true);
            _soundOn.gameObject.SetActive(false);
        }
        _diamond.text = PlayerPrefs.GetInt("diamond").ToString();
        _coin.text = PlayerPrefs.GetInt("coin").ToString();
        _heart.text = PlayerPrefs.GetInt("heart").ToString();

        // Refreshes the currency labels every 4 seconds starting 4 seconds after enabling, so
        // purchases made elsewhere appear. Each OnEnable replaces the earlier repeating invoke.
        CancelInvoke("para_kontrol");
        InvokeRepeating("para_kontrol", 4,4);

    }
    void para_kontrol()
    {
        _diamond.text = PlayerPrefs.GetInt("diamond").ToString();
        _coin.text = PlayerPrefs.GetInt("coin").ToString();
        _heart.text = PlayerPrefs.GetInt("heart").ToString();
    }
    public void PlayButton()
    {

        GetComponentInParent<GameManager>().Play();
    }
   
    public void MainButton()
    {
        _mainPanel.gameObject.SetActive(true);
        _settingsPanel.gameObject.SetActive(false);
        _shopPanel.gameObject.SetActive(false);
    }
    public void SettingsButton()
    {
        _mainPanel.gameObject.SetActive(false);
        _settingsPanel.gameObject.SetActive(true);
        _shopPanel.gameObject.SetActive(false);
    }

    public void BackSettings()
    {
        _mainPanel.gameObject.SetActive(true);
        _settingsPanel.gameObject.SetActive(false);
        _shopPanel.gameObject.SetActive(false);
    }
    public void ShopButton()
    {
    }

    public void BackShop()
    {
        _mainPanel.gameObject.SetActive(true);
        _settingsPanel.gameObject.SetActive(false);
        _shopPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens shop2 with its shop1 panel active; _shopPanel is left as it was.
    /// </summary>
    public void Go_ShopButton()
    {
        shop2.GetComponent<Shop_manager>().shop1.SetActive(true);
        _mainPanel.gameObject.SetActive(false);
        _settingsPanel.gameObject.SetActive(false);
        shop2.SetActive(true);
      
      

    }
    public void SetSound()
    {
        int _sound = PlayerPrefs.GetInt("Sound"); 
        Debug.Log("sound "+_sound);
        


        // sesi aç buton değişmesine bakarak
         if (_sound == 0)// ses kapalı
        {
            PlayerPrefs.SetInt("Sound",1);
            AudioListener.volume = 1;
            _soundOff.gameObject.SetActive(true);
            _soundOn.gameObject.SetActive(false);
        }


         
         // _sound still holds the value read before the first branch, so this if does not undo it
         // and one call flips the setting once.
         if (_sound == 1) // ses açık
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.volume = 0;
            _soundOff.gameObject.SetActive(false);
            _soundOn.gameObject.SetActive(true);
        }


       

    }

    public void Policy()
    {
    }

 

}
