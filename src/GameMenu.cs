/*
 * Runs the in-game UI. It switches between the main, pause, success, fail and resume panels, shows
 * diamond, coin and heart totals from PlayerPrefs, and grants rewards on a win. Level buttons
 * forward to the GameManager on a parent, and Home and WARNING read the current ball's
 * _currentLife through it. FailPanel starts a five-second CountDown whose handle is kept in
 * _contDown for StopCountDown. PauseButton sets Time.timeScale to 0, and ResumeButton and Home set
 * it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour
{

    public GameObject _mainPanel;
    public GameObject _pausePanel;
    public GameObject _succesPanel;
    public GameObject _failPanel;
    public GameObject _doublePanel;

    public Text _doubleText;
    public GameObject _resumePanel;
    public Image[] _hearts;
    public bool _fail;
    public Text _failCountDown;
    public Text _levelFailText;
    public Text _diamondText;
    public Text _diamondText2;
    public Text _coinText2;
    public Text _coinText;
    public Text _heartText;
    int y;
    public Text _levelSuccesText;
    /// <summary>
    /// Start positions of the heart images, recorded by the first SetHeart(3); Vector3.zero marks a
    /// slot not yet recorded.
    /// </summary>
    public Vector3[] temp_pos_heart;
    /// <summary>
    /// Coins granted by the last Succes; DoublePanel shows this amount and Double grants it again.
    /// </summary>
    int _tempCoin;

    private AsyncOperation async;
    public GameObject warning_panel;
    public Text heart_value;

    private void OnEnable()
    {
        _diamondText.text = PlayerPrefs.GetInt("diamond").ToString();
        _coinText.text = PlayerPrefs.GetInt("coin").ToString();
        _heartText.text = PlayerPrefs.GetInt("heart").ToString();

        _diamondText2.text = PlayerPrefs.GetInt("diamond").ToString();
        _coinText2.text = PlayerPrefs.GetInt("coin").ToString();
        para_kontrol();
        
    }
    void para_kontrol()
    {
        _diamondText2.text = PlayerPrefs.GetInt("diamond").ToString();
        _coinText2.text = PlayerPrefs.GetInt("coin").ToString();
        _heartText.text = PlayerPrefs.GetInt("heart").ToString();
    }

    /// <summary>
    /// Plays the DOTween animation on heart images to match the lives left: 2 animates the third
    /// heart, 1 the second and third, 0 the first. With 3, positions are recorded on the first call
    /// and put back on later calls. _hearts needs at least three images, and temp_pos_heart needs
    /// at least as many slots as _hearts.
    /// </summary>
    public void SetHeart(int _heart)
    {
        Debug.Log("HEART"+_heart);

        if (_heart==3)
        {
            for (int i = 0; i < _hearts.Length; i++)
            {
                if (temp_pos_heart[i] == Vector3.zero)
                {
                    temp_pos_heart[i] = _hearts[i].transform.position;
                }
                else
                    _hearts[i].transform.position = temp_pos_heart[i];
            }
        }


        if (_heart == 2) {
            Debug.Log("HEART GİR");
            _hearts[2].GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
        }
        
        else if (_heart == 1)
        {
            
            _hearts[2].GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
            _hearts[1].GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
        }
        else if (_heart == 0)
        {
            _hearts[0].GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
        }
        Debug.Log("HEART" + _heart);
    }
    public void PauseButton()
    {
        PausePanel();

        // A zero timeScale freezes physics, scaled time and WaitForSeconds until ResumeButton or
        // Home sets it back to 1.
        Time.timeScale = 0;
    }

    public void ResumeButton()
    {
        _mainPanel.gameObject.SetActive(true);
        _pausePanel.gameObject.SetActive(false);
        _succesPanel.gameObject.SetActive(false);
        _failPanel.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    public void Home()
    {
        // With one life left, going home lowers the saved "level" by one before scene 0 is loaded.
        if (transform.parent.GetComponent<GameManager>().BallManager.GetBall().GetComponent<Ball>()._currentLife == 1)
        {
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level")-1);
        }
        StartCoroutine(loadScenee());
        // timeScale is global, so it is reset here or the loaded scene would start paused.
        Time.timeScale = 1;
    }

    /// <summary>
    /// With one life left Home would lower the saved level, so the warning panel is shown first;
    /// otherwise Home runs at once.
    /// </summary>
    public void WARNING()
    {
        if (transform.parent.GetComponent<GameManager>().BallManager.GetBall().GetComponent<Ball>()._currentLife == 1)
        {
            warning_panel.SetActive(true);
           
        }
        else
        {
            Home();
           
        }
    }

    public void WARNING_BACK()
    {
        warning_panel.SetActive(false);
    }



    IEnumerator loadScenee()
    {
        // Loads build index 0 in the background; the coroutine ends when loading is done.
        async = SceneManager.LoadSceneAsync(0);
        yield return async;
    }
    public void PausePanel()
    {

        _mainPanel.gameObject.SetActive(false);
        _pausePanel.gameObject.SetActive(true);
        _succesPanel.gameObject.SetActive(false);
        _failPanel.gameObject.SetActive(false);
    }

    public void SuccesPanel()
    {


        _mainPanel.gameObject.SetActive(false);
        _pausePanel.gameObject.SetActive(false);
        _succesPanel.gameObject.SetActive(true);
        _failPanel.gameObject.SetActive(false);
        Module.isAdShowWin();
    }
    public void FailPanel()
    {

        // Pads the heart count to three digits: 7 shows "007", 42 shows "042", and 100 or more
        // shows as is.
        if (PlayerPrefs.GetInt("heart") <10)
        {
            heart_value.text = "00" + PlayerPrefs.GetInt("heart").ToString();

        }
        else if (PlayerPrefs.GetInt("heart") < 100)
        {
            heart_value.text = "0" + PlayerPrefs.GetInt("heart").ToString();
        }
        else
            heart_value.text = PlayerPrefs.GetInt("heart").ToString();

        

        // The handle lets StopCountDown cancel this countdown before it reopens the main panel.
        _contDown=StartCoroutine(CountDown());
        _mainPanel.gameObject.SetActive(false);
        _pausePanel.gameObject.SetActive(false);
        _succesPanel.gameObject.SetActive(false);
        _failPanel.gameObject.SetActive(true);
        Module.isAdShowFailed();



    }
    public void ResetPanels()
    {


        _mainPanel.gameObject.SetActive(true);
        _pausePanel.gameObject.SetActive(false);
        _succesPanel.gameObject.SetActive(false);
        _failPanel.gameObject.SetActive(false);


    }

    /// <summary>
    /// A win with all 3 lives adds 1 heart and 5 diamonds. Every win adds _currentLife × 1000
    /// coins, so 2 lives give 2000 coins and no diamonds. It also re-enables touch_control on the
    /// first child.
    /// </summary>
    public void Succes(int _currentLife, int _activeLevel)
    {
        transform.GetChild(0).GetComponent<touch_control>().enabled = true;
        Debug.Log("********succes "+ _currentLife+" "+_activeLevel);
        _diamondText.text = "0";
        if (_currentLife == 3)
        {
            
                PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart") + 1);
                PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 5);
                _diamondText.text = "5";




        }

        _tempCoin = _currentLife * 1000;
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + _tempCoin);
        // _coinText and _diamondText show this win's gain, and para_kontrol below refreshes the
        // total labels.
        _coinText.text = _tempCoin.ToString();
        _heartText.text = PlayerPrefs.GetInt("heart").ToString();

        Debug.Log("current "+_currentLife);
        // Shows the finished level and the next one, e.g. 4 gives "4    5".
        _levelSuccesText.text = _activeLevel +"    "+(_activeLevel+1);

        para_kontrol();
    }

    public void Fail(int _activeLevel)
    {
        transform.GetChild(0).GetComponent<touch_control>().enabled = true;
           
      // Shows _activeLevel + 1 then _activeLevel, e.g. 4 gives "5    4".
      _levelFailText.text = (_activeLevel + 1) + "    " + _activeLevel;


    }



    public void AgainLevelButton()
    {
        GetComponentInParent<GameManager>().AgainLevel();
    }
    public void NextLevelButton()
    {
        GetComponentInParent<GameManager>().NextLevel();
    }
    public void PreviousLevelButton()
    {
        GetComponentInParent<GameManager>().PreviousLevel();
    }

    

    public void DoublePanel()
    {
       _doublePanel.SetActive(true);
        _doubleText.text ="你获得了"+ _tempCoin + " COIN";

    }
    /// <summary>
    /// Adds _tempCoin again so the win pays double, e.g. 3000 becomes 6000, and shows the doubled
    /// sum. Each further call adds the amount once more.
    /// </summary>
    public void Double()
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + _tempCoin);
        _coinText.text = (_tempCoin*2).ToString();
        _doublePanel.SetActive(false);
    }
    /// <summary>
    /// Shows 5, 4, 3, 2, 1 one second apart in scaled time, then returns to the main panel and
    /// opens the resume panel.
    /// </summary>
    public IEnumerator CountDown()
    {

        int _time = 5;
        _failCountDown.text = _time.ToString();
        while (_time > 0)
        {
            _failCountDown.text = _time.ToString();
            _time -= 1;
            yield return new WaitForSeconds(1f);
        }
        
         ResetPanels();
            _resumePanel.SetActive(true);

        

    }
    public Coroutine _contDown;
    public void StopCountDown()
    {
        StopCoroutine(_contDown);
    }
    public void Resume()
    {


        _resumePanel.SetActive(false);
        GetComponentInParent<GameManager>().PreviousLevel();
    }
}
