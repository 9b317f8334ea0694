/*
 * Runs the ball shop: the children of ball are the balls for sale, and x is the index of the one
 * on display. OnEnable shows the saved default ball. right and left step x with wraparound, show
 * only that child, fill the price and name texts from its Spec, and choose the buy panel or the
 * make-default panel based on the "Ball"+x ownership flag in PlayerPrefs, then start the slide-in
 * that Update plays. Buy charges coins or diamonds depending on Spec.value, stores ownership and
 * the new default, and notifies GameManager. BACK shows the default again and returns to
 * MainMenu's main panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop_manager : MonoBehaviour
{



    public GameObject shop1;
    public GameObject Uyari_panel;
    public GameObject default_panel;
    public GameObject buy_panel;
    public GameObject shop_panel;
    public GameObject odul_panel;
    public GameObject ball;
    /// <summary>
    /// Default index read on enable; x copies it, and after that only x changes.
    /// </summary>
    public int selected_ball;
    public Text price;
    public Text price2;
    public Text name;

    
   
    /// <summary>
    /// spawn_menu is where Update slides the shown ball to; spawn_Sol is where right and left place
    /// it first.
    /// </summary>
    public GameObject spawn_menu;
    public GameObject spawn_Sol;
    public GameObject spawn_Sag;


    /// <summary>
    /// True while Update is sliding the current ball toward spawn_menu.
    /// </summary>
    public bool hareket;
    /// <summary>
    /// Index of the ball child on display, kept within 0 to childCount-1 by the wrap in right and
    /// left.
    /// </summary>
    int x;
    public GameObject gameManager;




    void OnEnable()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows child 0.
        selected_ball = PlayerPrefs.GetInt("Default_Ball");
        x = selected_ball;

        default_panel.SetActive(false);
        for (int i = 0; i < ball.transform.childCount; i++)
        {

            ball.transform.GetChild(i).gameObject.SetActive(false);


        }
        ball.transform.GetChild(x).gameObject.SetActive(true);

        buy_panel.SetActive(false);
        price.gameObject.SetActive(false);
        // Here price is filled from money whatever Spec.value is, and price2 is left untouched.
        price.text = ball.transform.GetChild(x).GetComponent<Spec>().money.ToString();
        name.text = ball.transform.GetChild(x).GetComponent<Spec>().name.ToString();




    }
    public void right()
    {
        // Steps to the previous ball; with 4 balls, x of 0 becomes -1 and wraps to 3.
        x--;
        if (x < 0)
        {
            x = ball.transform.childCount - 1;
        }
        for (int i = 0; i < ball.transform.childCount; i++)
        {

            ball.transform.GetChild(i).gameObject.SetActive(false);


        }

        ball.transform.GetChild(x).gameObject.SetActive(true);

        price.gameObject.SetActive(false);
        price2.gameObject.SetActive(false);

        // Spec.value picks the currency: true means a coin price (money shown in price), false a
        // diamond price (money2 shown in price2).
        if(ball.transform.GetChild(x).GetComponent<Spec>().value)
            price.text = ball.transform.GetChild(x).GetComponent<Spec>().money.ToString();
        else
            price2.text = ball.transform.GetChild(x).GetComponent<Spec>().money2.ToString();

        name.text = ball.transform.GetChild(x).GetComponent<Spec>().name.ToString();
        // "Ball"+x is 1 once bought; an owned ball hides the prices and the buy panel, and shows
        // the make-default panel unless it is already the default.
        if (PlayerPrefs.GetInt("Ball" + x) == 1)
        {
            price.gameObject.SetActive(false);
            price2.gameObject.SetActive(false);

            buy_panel.SetActive(false);
            if (PlayerPrefs.GetInt("Default_Ball") != x)
            {
                default_panel.gameObject.SetActive(true);
            }
            else
            {
                default_panel.gameObject.SetActive(false);
            }
        }
        else
        {
            if(ball.transform.GetChild(x).GetComponent<Spec>().value)
                price.gameObject.SetActive(true);
            else
                price2.gameObject.SetActive(true);
            default_panel.gameObject.SetActive(false);
            buy_panel.SetActive(true);
        }
        // The ball starts at spawn_Sol so that Update can slide it in from there.
        ball.transform.GetChild(x).transform.position = spawn_Sol.transform.position;
        hareket = true;
    }
    public void left()
    {
        // Steps to the next ball; x at childCount-1 wraps to 0.
        x++;
        if (x > ball.transform.childCount - 1)
        {
            x = 0;
        }
        for (int i = 0; i < ball.transform.childCount; i++)
        {

            ball.transform.GetChild(i).gameObject.SetActive(false);


        }
        ball.transform.GetChild(x).gameObject.SetActive(true);
        if (ball.transform.GetChild(x).GetComponent<Spec>().value)
            price.text = ball.transform.GetChild(x).GetComponent<Spec>().money.ToString();
        else
            price2.text = ball.transform.GetChild(x).GetComponent<Spec>().money2.ToString();

        price.gameObject.SetActive(false);
        price2.gameObject.SetActive(false);


        name.text = ball.transform.GetChild(x).GetComponent<Spec>().name.ToString();
        if (PlayerPrefs.GetInt("Ball" + x) == 1)
        {
            price.gameObject.SetActive(false);
            price2.gameObject.SetActive(false);

            buy_panel.SetActive(false);
            if (PlayerPrefs.GetInt("Default_Ball") != x)
            {
                default_panel.gameObject.SetActive(true);
            }
            else
            {
                default_panel.gameObject.SetActive(false);

            }
        }
        else
        {
            if (ball.transform.GetChild(x).GetComponent<Spec>().value)
                price.gameObject.SetActive(true);
            else
                price2.gameObject.SetActive(true);
            default_panel.gameObject.SetActive(false);
            buy_panel.SetActive(true);
        }

        ball.transform.GetChild(x).transform.position = spawn_Sol.transform.position;
        hareket = true;


    }
    public void Buy()
    {
        // Coin purchase when Spec.value is true, diamond purchase otherwise. Each branch checks
        // the balance, subtracts the price, and makes the ball both owned and the default. If the
        // balance is too low, shop1 is hidden and Uyari_panel shown, and back_shop reverses that.
        if (ball.transform.GetChild(x).GetComponent<Spec>().value)
        {
            if (PlayerPrefs.GetInt("coin") >= ball.transform.GetChild(x).GetComponent<Spec>().money)
            {


                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - ball.transform.GetChild(x).GetComponent<Spec>().money);
                // Default_Ball is written before GameManager.default_ball is called.
                PlayerPrefs.SetInt("Default_Ball", x);

                gameManager.GetComponent<GameManager>().default_ball();
                PlayerPrefs.SetInt("Ball" + x, 1);

                buy_panel.SetActive(false);
                default_panel.SetActive(false);
                if (ball.transform.GetChild(x).GetComponent<Spec>().value)
                    price.gameObject.SetActive(true);
                else
                    price2.gameObject.SetActive(true);
            }
            else
            {
                shop1.SetActive(false);
                Uyari_panel.SetActive(true);

            }
        }
        else
        {
            if (PlayerPrefs.GetInt("diamond") >= ball.transform.GetChild(x).GetComponent<Spec>().money2)
            {


                PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") - ball.transform.GetChild(x).GetComponent<Spec>().money2);
                PlayerPrefs.SetInt("Default_Ball", x);

                gameManager.GetComponent<GameManager>().default_ball();
                PlayerPrefs.SetInt("Ball" + x, 1);

                buy_panel.SetActive(false);
                default_panel.SetActive(false);
                if (ball.transform.GetChild(x).GetComponent<Spec>().value)
                    price.gameObject.SetActive(true);
                else
                    price2.gameObject.SetActive(true);
            }
            else
            {
                shop1.SetActive(false);
                Uyari_panel.SetActive(true);

            }
        }

    }
    /// <summary>
    /// Sets the shown ball as default with no ownership check here; right and left only show
    /// default_panel for owned balls that are not already the default.
    /// </summary>
    public void Default()
    {
        PlayerPrefs.SetInt("Default_Ball", x);
        gameManager.GetComponent<GameManager>().default_ball();
        default_panel.SetActive(false);
        gameManager.GetComponent<GameManager>()._activeBall = x;
    }
    public void go_shop()
    {
    }
    public void back_shop()
    {
        Uyari_panel.SetActive(false);
        shop1.SetActive(true);

    }
    public void BACK()
    {
        for (int i = 0; i < ball.transform.childCount; i++)
        {

            ball.transform.GetChild(i).gameObject.SetActive(false);


        }
        // Shows only the saved default again, so browsing is undone on leaving, then hands control
        // back to MainMenu's _mainPanel and hides the shop.
        ball.transform.GetChild(PlayerPrefs.GetInt("Default_Ball")).gameObject.SetActive(true);
        this.transform.parent.GetComponent<MainMenu>()._mainPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);

    }
    public void watch_video()
    {
    }

    public void win_price_ok()
    {
        odul_panel.SetActive(true);
    }

    void Update()
    {
        if (hareket)
        {

            // Each frame moves 5% of the remaining distance toward spawn_menu and turns the ball
            // about z by 5 degrees per unit of horizontal gap, so the spin slows as it arrives.
            ball.transform.GetChild(x).transform.position = Vector3.Lerp(ball.transform.GetChild(x).transform.position, spawn_menu.transform.position, 0.05f);
            ball.transform.GetChild(x).transform.Rotate(0, 0, (ball.transform.GetChild(x).transform.position.x - spawn_menu.transform.position.x) * 5f);
            // Stops once the ball's x is within 0.3 below spawn_menu's x or past it; with a target
            // x of 0, a ball at -0.2 gives 0.1 > 0 and the slide ends.
            if (ball.transform.GetChild(x).transform.position.x + 0.3f > spawn_menu.transform.position.x)
            {
                hareket = false;
            }
        }


    }

}
