/*
 * While the pressed flag set through SetPressed is true, each frame reads the saved CarModelNo and
 * fires the one UnityEvent matching models 1 to 5.
 */
using UnityEngine;
using UnityEngine.Events;

public class HoldButtonEventHandler : MonoBehaviour
{
    /// <summary>
    /// Serves car model 1; the other events map to models 2 to 5.
    /// </summary>
    public UnityEvent OnButtonHeld;
    public UnityEvent car2;

    public UnityEvent car3;

    public UnityEvent car4;
    public UnityEvent car5;
    public bool pressed;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetPressed(bool value)
    {
        pressed = value;
    }

    // Update is called once per frame
    void Update()
    {
        // Fires every frame while held, not once per press; an unset key reads as 0, so it and any
        // value outside 1 to 5 fire nothing.
        if (pressed)
        {
           int carModelNo = PlayerPrefs.GetInt("CarModelNo");
            if (carModelNo == 1)
            {
                OnButtonHeld.Invoke();
            }
            else if (carModelNo == 2)
            {
                car2.Invoke();
            }
            else if(carModelNo == 3)
            {
                car3.Invoke();
            }
            else if(carModelNo == 4)
            {
                car4.Invoke();
            }
            else if(carModelNo == 5)
            {
                car5.Invoke();
            }
        }
     
    }
}
