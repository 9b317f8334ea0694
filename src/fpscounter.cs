using UnityEngine;

using UnityEngine.UI;



public class fpscounter : MonoBehaviour

{

    /* 

     * Private variable

     */

    private float deltaTime = 0.0f;

    public GameObject ekran_yazi;

    void Update()

    {

        // Calc frame duration

        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

    }



    void OnGUI()

    {

        /*

         * Variable for framerate calculation

         */

        float ms = deltaTime * 1000.0f;

        // Division by deltaTime gives infinity on the first frames, before any time has
        // accumulated.
        float fps = 1.0f / deltaTime;



        // String format to display/calculate

        string text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);



        // Set text with fps calculated

        ekran_yazi.GetComponent<Text>().text = "fps :"+text;



    }

}
