using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class GenerationObject : MonoBehaviour
{
    //===public objects===
    public int count = -1;//значение очков по умолчанию
    public GameObject DeathMenu;//панель проигрыша
    public BladeLogic BladeScript;//создание лезвия
    public GameObject cube;//объект препятствия
    public Text TextCount;
    public Text TextHscore;
    public Text TextEndCount;
    public GameObject Tap;

    //===hidden objects===

    private bool checkDeathMenu = false;//проверка нужно ли ей обнавляться

    private static int Adv_Count = 0;

    private SubjectLogic SubjectScript;//создание соотвествующего скрипта
    private bool paused = false;//пауза игры

    private float pos;//позиция создания нового объекта
    private uint countShow;//корректное отображение очков на экране

    // Use this for initialization
    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
        if (!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }
        TextHscore.text = "Best:\n" + PlayerPrefs.GetInt("HighScore").ToString();
        pos = RangeControler();
        SubjectScript = cube.GetComponent<SubjectLogic>();
    }

    // Update is called once per frame
    void Update()
    {
        if (BladeScript.restart)
        {
            // Boom clears checkvsriv, so only one explosion is made per death. DeathEvent waits
            // for the explosion timer.
            if (BoomCreator.checkvsriv == true)
            {
                BoomCreator.Boom();
            }
            if(BoomCreator.vsrivTimer == true)
            {
                DeathEvent();
            }
        }
        
        // Spawns only when no obstacle is counted, so one falls at a time. countpoint drops when
        // the obstacle crosses y = 0.
        if (SubjectLogic.countpoint == 0 && checkDeathMenu == false && FirstTap.Check_First_Tap == true)
        {
            Tap.SetActive(false);//выключение информации о касании
            SubjectLogic.countpoint += 1;//количество объкетов
            // count starts at -1, so the first spawn shows a score of 0.
            count += 1;//Красивый счет для будущего интерфейса
            formulSpeed();//Задание скорости объектов
            pos = RangeControler();//позиция x на экране
            Instantiate(cube, new Vector3(pos, 11, 0), Quaternion.identity);//создание объекта
        }
        //переменная для корректного отображения взятых очков
        if (count < 0)
        {
            // count can be -1 before the first spawn. It is clamped here so the display never
            // shows a negative score.
            countShow = 0;
        }
        else
        {
            countShow = (uint)count;
        }
        TextCount.text = countShow.ToString();
    }
    //Event метод
    void DeathEvent()
    {
        // Sends the raw score before it is reset below.
        Analytics.CustomEvent("DeathScore", new Dictionary<string, object>
        {
            { "Score", count }
        });

        Adv_Count += 1;
        // Shows an ad on every third death. Adv_Count is static, so it keeps counting after the
        // scene reloads.
        if(Adv_Count == 3)
        {
            Adv_Count = 0;
            Advertisement.Show();
        }
        DeathMenu.gameObject.SetActive(true);//менюшка проигрыша
        if (PlayerPrefs.GetInt("HighScore") < count)
        {
            PlayerPrefs.SetInt("HighScore", count);
            TextHscore.text = "Best:\n" + PlayerPrefs.GetInt("HighScore").ToString();
        }
        // countShow still holds the score from the last Update.
        TextEndCount.text = "Score:\n" + countShow.ToString();
        // Back to -1 so the next spawn shows 0. formulSpeed then gives obstacle speed 0.9 and
        // blade speed 4.8.
        count = -1;
        formulSpeed();//Задание скорости объектов
        BladeScript.restart = false;
        BoomCreator.checkvsriv = true;
        BoomCreator.vsrivTimer = false;
    }
    public void CloseDeathPanel()
    {
        // Puts countpoint back so the spawn check in Update can pass again.
        SubjectLogic.countpoint -= 1; //удаление отработавшего объекта
        BladeScript.transform.rotation = Quaternion.Euler(0, 0, 0);//возвращение лезвия в вертикальное положение
        DeathMenu.gameObject.SetActive(false);//выключение менюшки проигрыша
    }
    public void Paused()//пауза игровой сцены
    {
        paused = !paused;//изменение логического значения на противоположное
        if (paused)//в случае true
        {
            Time.timeScale = 0;//остановка игрового времени
        }
        else if (paused == false)//в случае false выполнить
        {
            Time.timeScale = 1;//продолжить продолжить скорость игровго времени
        }
    }
    public void formulSpeed()//Формула для задания скорости
    {
        // Speeds stop rising at 30. count 29 gives obstacle 3.9 and blade 10.8, and later scores
        // keep those values.
        if (count < 30)
        {
            SubjectScript.speed = 1 + count * 0.1f;
            BladeScript.speed = 5 + count * 0.2f;
        }
    }
    private float RangeControler()//Позиция нового объекта на экране
    {
        float left = Random.Range(-2f, -1f);
        float right = Random.Range(1f, 2f);
        float side = Random.value;
        // Each side is picked about half the time. The x position falls 1 to 2 units from centre.
        if (side > 0.5)
        {
            return left;
        }
        return right;
    }
}
