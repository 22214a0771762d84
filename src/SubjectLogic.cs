using UnityEngine;

public class SubjectLogic : MonoBehaviour//Скрипт отвечает за объект
{
    private bool check = true;//проверка на один результат

    public float speed = 10;//скорость движения объекта

    public static int countpoint = 0;//количество объектов на сцене

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(0, -speed, 0) * Time.deltaTime);//движение обьекта
        Vector3 position = transform.position;//метод для проверки позиции объекта
        
        //проверка пролетел ли он мимо лезвия
        if (position.y < 0 && check == true)
        {
            countpoint -= 1;
            check = false;
        }
        if (transform.position.y < -3.0f)
        {
            Destroy(gameObject);
        }
    }
}
