/*
 * Hides the mouse cursor after more than three seconds with no movement on the mousex or mousey
 * axes, and shows it again on the next movement.
 */
using UnityEngine;

[System.Serializable]
public class mouseManager : MonoBehaviour
{
    private bool mouseOn  =  true ;
    private float mouseCounter ;

    public void Awake (  )
    {
        // Keeps this object, with its idle timer and cursor state, alive when a new scene loads.
        GameObject.DontDestroyOnLoad ( this.gameObject   ) ;
    }

    public void Update (  )
    {
        if ( mouseOn  ==  true   )
        {
            // The timer only advances while the cursor is shown, so it stops counting once the
            // cursor is hidden.
            this.mouseCounter +=   Time .deltaTime ;

            if (  this.mouseCounter  >  3   )
            {
                Screen .showCursor  =  false ;
                this.mouseOn  =  false ;
            }
        }

        // Movement on either mouse axis wakes the cursor and resets the idle timer.
        if (  Input .GetAxis (  "mousex"  )  !=  0  ||  Input .GetAxis (  "mousey"  )  !=  0   )
        {
            if (  this.mouseOn  ==  false   )
            {
                this.mouseOn  =  true ;
                Screen .showCursor  =  true ;
            }
            this.mouseCounter  =  0 ;
        }
    }
}
