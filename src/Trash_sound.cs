/*
 * Reacts when a Player-tagged ball enters this trigger. It plays a random entry clip, schedules a
 * random closing clip and shows a particle effect. It also animates the coin label counting up
 * from the stored value, and for a ball with 3 lives it does the same for diamonds and raises the
 * heart label by one. Child 0 and child 1 are the coin and diamond pickups: they are hidden and
 * parked here on enable, then follow money and diamond once girdi is set. Only label text changes
 * here, and PlayerPrefs is not written.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Trash_sound : MonoBehaviour
{
    public AudioClip[] top_girdi;

    public AudioClip[] kapanma;

    public Transform money;
    public Transform diamond;


    Vector3 temp_pos;
    public Text money_tex;
    public Text diamond_tex;
    public Text heart_tex;

    bool girdi;

    public GameObject particle_cop;

    private int counter;
    // Use this for initialization

    void OnEnable()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);

        transform.GetChild(0).position = transform.position;
        transform.GetChild(1).position = transform.position;

        girdi = false;
        particle_cop.gameObject.SetActive(false);
        money_tex.text = PlayerPrefs.GetInt("coin").ToString();

        heart_tex.text = PlayerPrefs.GetInt("heart").ToString();




    }
    

    private void OnTriggerEnter(Collider obje)
    {
        int rand = Random.Range(0, top_girdi.Length);
        if (obje.gameObject.tag == "Player")
        {
            transform.GetComponent<AudioSource>().clip = top_girdi[rand];
            transform.GetComponent<AudioSource>().Play();
            // counter is the ball's remaining life; the coin reward is 1000 per life, and the
            // diamond count starts only when it equals 3.
            counter = obje.GetComponent<Ball>()._currentLife;
            // The closing clip waits for 70% of the length of the Basket animator's current state
            // on layer 0.
            StartCoroutine(kapat_ses(transform.GetComponent<Basket>().anim.GetCurrentAnimatorStateInfo(0).length * 0.7f));
            girdi = true;
            particle_cop.gameObject.SetActive(true);

            StartCoroutine(counter_Money(counter));
            if (counter == 3)
            {
                StartCoroutine(counter_Diamond(counter));
            }

        }

    }
    IEnumerator counter_Diamond(int counter)
    {
        heart_tex.text = (PlayerPrefs.GetInt("heart") + 1).ToString();
         transform.GetChild(1).gameObject.SetActive(true);
        int diamond = PlayerPrefs.GetInt("diamond");
        int temp_diamond = 0;
        for (int i = 0; i < 5; i++)
        {

            temp_diamond += 1;

            diamond_tex.text = (temp_diamond+ diamond).ToString();
            yield return new WaitForSeconds(0.1f);
        }
        // The count ends at diamond + 5, the reward GameMenu.Succes stores.
        diamond_tex.text = (temp_diamond + diamond).ToString();
    }
    IEnumerator counter_Money(int counter)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        Debug.Log(">>> counter " + counter);
        int money = PlayerPrefs.GetInt("coin");
        int temp_money = 0;
        // Counts up in steps of 31 for counter*1000/31 rounds using integer division; counter 2
        // gives 64 steps reaching 1984. Each wait is far shorter than a frame, so it advances
        // about one step per frame.
        for (int i = 0; i < counter * 1000 / 31; i++)
        {
           
            temp_money += 31;

            money_tex.text = (temp_money + money).ToString();
            yield return new WaitForSeconds(0.000001f);
        }
        // Sets the exact total, since the stepped count stops short of it.
        money_tex.text = (counter * 1000 + money).ToString();
        Debug.Log(">>> money_tex.text " + money_tex.text);
    }
    IEnumerator kapat_ses(float sure)
    {
        yield return new WaitForSeconds(sure);
        int rand = Random.Range(0, kapanma.Length);
        transform.GetComponent<AudioSource>().clip = kapanma[rand];
        transform.GetComponent<AudioSource>().Play();
    }
    // Update is called once per frame
    void Update()
    {
        // girdi stays true until the next enable, so the pickups keep following their targets.
        if (girdi)
        {
           transform.GetChild(0).position = money.transform.position;
            transform.GetChild(1).position = diamond.transform.position;
        }
    }
}
