/*
 * Keeps one persistent regenerator that adds one "Energy" point every refillTime seconds up to 7
 * and shows the countdown as minutes and seconds. elapsed holds the seconds left until the next
 * point. On quit a timestamp is saved, and the next Start credits the points earned while the app
 * was closed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class LiveTime : MonoBehaviour
{

    public static LiveTime Instance = null;
    //가상시간에서 체력 추가되는 시간
    public int refillTime;
    public Text text;
    private float elapsed;
    // Use this for initialization
    void Awake()
    {

        if (Instance)
        {

            
            Destroy(this.gameObject);
           


        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
            

        }
    }


    void Start()
    {
        elapsed = this.refillTime;


        //현재 실제 시간을 읽음
        DateTime now = System.DateTime.Now;
        //받은 가상의 시간을 읽음(stirng)
        string receive_time = PlayerPrefs.GetString("Time");
        if (string.IsNullOrEmpty(receive_time)) return;
        //가상시간(long)
        long receive_long = Convert.ToInt64(receive_time);

        //가상의 시간을 long 타입에서 DateTime 타입으로 바꿔줌
        DateTime receive_date = DateTime.FromBinary(receive_long);
        //실제 시간에서 가상시간을 빼서 시간간격을 구함

        TimeSpan ts = now.Subtract(receive_date);

        double seconds = ts.TotalSeconds;


        int MaxEnergy = 7;

        int prev = PlayerPrefs.GetInt("Energy");

        int leftEnergy = MaxEnergy - prev;

        // Offline credit counts whole refill periods, capped at the room left; with refillTime
        // 300, 700 s away and 2 saved, toPlus is 2 and energy becomes 4.
        int toPlus = (int)(seconds / refillTime);
        if (toPlus > leftEnergy) toPlus = leftEnergy;

        int energyCount = prev + toPlus;


        if (energyCount < 0)
        {


            return;


        }



        if (PlayerPrefs.GetInt("Energy") < MaxEnergy)
        {

            // An absence of 2100 seconds or more refills to 7, whatever refillTime is.
            if (seconds >= 2100)
            {
                PlayerPrefs.SetInt("Energy", MaxEnergy);
            }
            else
            {

                PlayerPrefs.SetInt("Energy", energyCount);

                // Subtracts the fractional second of the absence, scaled by 60, from the
                // countdown; an absence of 700.5 s removes 30 s.
                elapsed = elapsed - (float)((seconds - (int)seconds) * 60);

            }

            if (PlayerPrefs.GetInt("Energy") <= 0)
            {

                PlayerPrefs.SetInt("Energy", 0);


            }




        }



    }

    //실시간 

    void Update()
    {
        // The countdown runs only below 7, so at full energy the displayed time stays frozen.
        if (PlayerPrefs.GetInt("Energy") < 7)
        {
            elapsed -= Time.deltaTime;


            if (elapsed <= 0f)
            {

                elapsed = this.refillTime;

                int currentEnergy = PlayerPrefs.GetInt("Energy");

                currentEnergy++;

                if (currentEnergy >= 7) currentEnergy = 7;


                PlayerPrefs.SetInt("Energy", currentEnergy);

            }
        }

        if (text)
        {
            // An elapsed of 125.4 shows "02 : 05".
            text.text = ((int)(elapsed / 60)).ToString("00") + " : " + ((int)(elapsed % 60)).ToString("00");


        }
    }
    //게임이 종료되면 호출되는 함수
    void OnApplicationQuit()
    {
        SaveTime();
    }
    private void SaveTime()
    {
        DateTime now = System.DateTime.Now;
        // Saves the time, shifted back by the part of the countdown already spent, for the next
        // Start to read.
        DateTime saveTime = now.AddSeconds(this.elapsed - refillTime);
        // With refillTime 300 and 100 s left, the saved time is 200 s in the past, so the next
        // Start counts those 200 s toward the first point.
        PlayerPrefs.SetString("Time", saveTime.ToBinary().ToString());
    }

}
