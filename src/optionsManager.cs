/*
 * Runs a ten-row settings screen driven by keyboard and gamepad: rows 1 to 8 are checkboxes, row 9
 * is a volume slider and row 10 is a back button. Start sets some effect flags to 1 according to
 * the quality level, then loads every flag, places the slider, draws the checkboxes and hides the
 * screen. While usingOptions is set, Update moves the selection, which updatePos redraws. It
 * toggles and saves flags through updateCheckbox, and it moves, clamps and saves the slider.
 * Changes go to the cam object as updateEffects and updateVolume messages, and backToMenu hides
 * the screen and sends turnOnMenu to the menu object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class optionsManager : MonoBehaviour
{
    /// <summary>
    /// Each option row pairs a GUIText label with a GUITexture box, and checkOn or checkOff is
    /// swapped into the box to show the flag.
    /// </summary>
    public GUIText shadows ;
    public GUITexture shadowBox ;
    public GUIText dof ;
    public GUITexture dofBox ;
    public GUIText bloom ;
    public GUITexture bloomBox ;
    public GUIText sunshafts ;
    public GUITexture sunshaftsBox ;
    public GUIText contrast ;
    public GUITexture contrastBox ;
    public GUIText vignette ;
    public GUITexture vignetteBox ;
    public GUIText grain ;
    public GUITexture grainBox ;
    public GUIText tutorial ;
    public GUITexture tutorialBox ;
    public GUIText volumeText ;
    public GUITexture volumeBg ;
    public GUITexture volumeSlider ;
    public GUITexture back ;
    /// <summary>
    /// cam and its children receive the updateVolume and updateEffects broadcasts, and menu
    /// receives turnOnMenu.
    /// </summary>
    public GameObject cam ;
    public Texture checkOff ;
    public Texture checkOn ;
    public GameObject menu ;
    /// <summary>
    /// Each of these flags mirrors the PlayerPrefs key of the same name: 0 shows checkOn, and any
    /// other value shows checkOff.
    /// </summary>
    private int shadowSet ;
    private int dofSet ;
    private int bloomSet ;
    private int sunshaftSet ;
    private int contrastSet ;
    private int vignetteSet ;
    private int grainSet ;
    private int tutorialSet ;
    /// <summary>
    /// Volume is kept as the slider's local x position, which Update clamps to the range -0.225 to
    /// 0.225.
    /// </summary>
    private float volumeSet ;
    /// <summary>
    /// Selected row, 1 to 10: 1 shadows, 2 dof, 3 bloom, 4 sunshafts, 5 contrast, 6 vignette, 7
    /// grain, 8 tutorial, 9 volume slider, 10 back.
    /// </summary>
    private int controllerPos   =   1 ;
    /// <summary>
    /// Edge latches for the analogue axes: a push acts once, then waits until the axis leaves that
    /// direction.
    /// </summary>
    private bool canMoveDown  =  true ;
    private bool canMoveUp  =  true ;
    private bool canMoveLeft  =  true ;
    private bool canMoveRight  =  true ;
    /// <summary>
    /// Update ignores all input while this is false; turnOnOptions and turnOffOptions set it.
    /// </summary>
    private bool usingOptions  =  true ;
    /// <summary>
    /// Slider x last saved and broadcast, so Update acts only when the position changes.
    /// </summary>
    private float lastVolumePos ;
    private float volumePos ;
    /// <summary>
    /// Cleared in Start at quality levels 0 and 1, which locks the shadow row so it is dimmed and
    /// cannot be toggled.
    /// </summary>
    private bool canShadow  =  true ;

    /// <summary>
    /// Quality levels 0 to 2 write 1, shown as unchecked, into their flags on every start, over
    /// whatever the player saved, and levels 0 and 1 also lock shadows. Other levels force nothing.
    /// The flags are read only after these writes, so the forced values are what the boxes show; at
    /// level 2, for example, dofSet and sunshaftSet read 1 while the other flags keep their saved
    /// values.
    /// </summary>
    public virtual void Start (  )
    {
        int quality  =  QualitySettings .GetQualityLevel (  ) ;

        if (  quality  ==  0   )
        {
            PlayerPrefs .SetInt ( "dofSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "bloomSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "sunshaftSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "contrastSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "vignetteSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "grainSet"  ,  1 ) ;
            this.canShadow  =  false ;
        }

        // Level 1 forces four flags, leaving vignette and grain at their saved values.
        if (  quality  ==  1   )
        {
            PlayerPrefs .SetInt ( "dofSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "bloomSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "sunshaftSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "contrastSet"  ,  1 ) ;
            this.canShadow  =  false ;
        }

        if (  quality  ==  2   )
        {
            PlayerPrefs .SetInt ( "dofSet"  ,  1 ) ;
            PlayerPrefs .SetInt ( "sunshaftSet"  ,  1 ) ;
        }


        // PlayerPrefs.GetInt returns 0 for a missing key, so a flag that was never saved shows as
        // checked.
        this.shadowSet  =  PlayerPrefs .GetInt ( "shadowSet" ) ;
        this.dofSet  =  PlayerPrefs .GetInt ( "dofSet" ) ;
        this.bloomSet  =  PlayerPrefs .GetInt ( "bloomSet" ) ;
        this.sunshaftSet  =  PlayerPrefs .GetInt ( "sunshaftSet" ) ;
        this.contrastSet  =  PlayerPrefs .GetInt ( "contrastSet" ) ;
        this.vignetteSet  =  PlayerPrefs .GetInt ( "vignetteSet" ) ;
        this.grainSet  =  PlayerPrefs .GetInt ( "grainSet" ) ;
        this.tutorialSet  =  PlayerPrefs .GetInt ( "tutorialSet" ) ;

        // Unless firstTimeLoaded is 1, the stored volume is overwritten with 0.225, the slider's
        // right-hand limit.
        if (  PlayerPrefs .GetInt ( "firstTimeLoaded" )  ==  1   )
        {
            this.volumeSet  =  PlayerPrefs .GetFloat ( "volumeSet" ) ;
        }
        else
        {
            PlayerPrefs .SetFloat ( "volumeSet"  ,  0.225f ) ;
            this.volumeSet  =  PlayerPrefs .GetFloat ( "volumeSet" ) ;
        }

        this.setSliderX ( this.volumeSet ) ;
        // Taken after placing the slider, so the loaded position is not saved and broadcast again
        // by the first Update.
        this.lastVolumePos  =   this.volumeSlider .transform .localPosition .x ;
        this.initialOptionsUpdate (  ) ;
        // Start ends with the screen hidden and input ignored until turnOnOptions runs.
        this.turnOffOptions (  ) ;
    }

    /// <summary>
    /// Changes only the x of the slider's local position and keeps y and z; there is no clamping
    /// here, because Update clamps afterwards.
    /// </summary>
    private void setSliderX ( float x )
    {
        Vector3 sliderPos  =  this.volumeSlider .transform .localPosition ;
        sliderPos .x  =  x ;
        this.volumeSlider .transform .localPosition  =  sliderPos ;
    }

    /// <summary>
    /// Acts only while usingOptions is true. The order matters: navigation and slider steps run
    /// first, then the slider is clamped, and only then is its x compared with lastVolumePos, so an
    /// out-of-range step never reaches PlayerPrefs or the cam.
    /// </summary>
    public virtual void Update (  )
    {
        if (  this.usingOptions  ==  true   )
        {
            // A positive p1vertical moves down the list by raising controllerPos. The latch makes
            // a held stick move only one row; canMoveDown is set again only when the axis returns
            // to zero or below.
            if (  Input .GetAxis ( "p1vertical"  )   >   0  &&  this.canMoveDown  ==  true   )
            {
                this.canMoveDown  =  false ;

                if (  this.controllerPos  <  10   )
                {
                    this.controllerPos ++ ;
                    this.updatePos (  ) ;
                }
            }

            if (  Input .GetAxis ( "p1vertical"  )   <=  0   )
            {
                this.canMoveDown  =  true ;
            }

            // Same latch for moving up; at row 1 the push is used up without moving.
            if (  Input .GetAxis ( "p1vertical"  )   <  0  &&  this.canMoveUp  ==  true   )
            {
                this.canMoveUp  =  false ;

                if (  this.controllerPos  >  1   )
                {
                    this.controllerPos -- ;
                    this.updatePos (  ) ;
                }
            }

            if (  Input .GetAxis ( "p1vertical"  )   >=  0   )
            {
                this.canMoveUp  =  true ;
            }

            // Key presses step one row each with no latch, because GetButtonDown is true only on
            // the press frame; key1jump moves up.
            if (  Input .GetButtonDown ( "key1down"  )  &&  this.controllerPos  <  10   )
            {
                this.controllerPos ++ ;
                this.updatePos (  ) ;
            }

            if (  Input .GetButtonDown ( "key1jump"  )  &&  this.controllerPos  >  1   )
            {
                this.controllerPos -- ;
                this.updatePos (  ) ;
            }

            // Confirm acts on button release; rows 1 to 8 map straight to updateCheckbox
            // positions, and row 9 has no confirm action.
            if (  Input .GetButtonUp ( "p1jump"  )  ||  Input .GetButtonUp ( "key1skill"  )   )
            {
                if (  this.controllerPos  >=  1  &&  this.controllerPos  <=  8   )
                {
                    this.updateCheckbox ( this.controllerPos  ) ;
                }

                if (  this.controllerPos  ==  10   )
                {
                    this.StartCoroutine ( this.backToMenu (  ) ) ;
                }
            }

            // On row 9 each left or right key press moves the slider 0.045, so ten steps cover the
            // full range from -0.225 to 0.225.
            if (  Input .GetButtonDown ( "key1left"  )  &&  this.controllerPos  ==  9   )
            {
                this.setSliderX ( this.volumeSlider .transform .localPosition .x - 0.045f ) ;
            }

            if (  Input .GetButtonDown ( "key1right"  )  &&  this.controllerPos  ==  9   )
            {
                this.setSliderX ( this.volumeSlider .transform .localPosition .x + 0.045f ) ;
            }

            // The stick moves the slider one 0.045 step per push, latched the same way as vertical
            // movement.
            if (  Input .GetAxis ( "p1horizontal"  )  <  0  &&  this.canMoveLeft  ==  true   )
            {
                this.canMoveLeft  =  false ;

                if (  this.controllerPos  ==  9   )
                {
                    this.setSliderX ( this.volumeSlider .transform .localPosition .x - 0.045f ) ;
                }
            }

            if (  Input .GetAxis ( "p1horizontal"  )  >=  0   )
            {
                this.canMoveLeft  =  true ;
            }

            if (  Input .GetAxis ( "p1horizontal"  )   >   0  &&  this.canMoveRight  ==  true   )
            {
                this.canMoveRight  =  false ;

                if (  this.controllerPos  ==  9   )
                {
                    this.setSliderX ( this.volumeSlider .transform .localPosition .x + 0.045f ) ;
                }
            }

            if (  Input .GetAxis ( "p1horizontal"  )  <=  0   )
            {
                this.canMoveRight  =  true ;
            }

            // Clamping comes after every step in this frame: pressing right at 0.225 gives 0.27,
            // which is set back to 0.225 here, so volumePos equals lastVolumePos and nothing is
            // saved.
            if (  this.volumeSlider .transform .localPosition .x  >   0.225f   )
            {
                this.setSliderX ( 0.225f ) ;
            }

            if (  this.volumeSlider .transform .localPosition .x  <  - 0.225f   )
            {
                this.setSliderX ( - 0.225f ) ;
            }

            this.volumePos  =   this.volumeSlider .transform .localPosition .x ;

            // Saves and broadcasts only on change. The value sent with updateVolume is the raw
            // slider x, not a 0 to 1 level, and BroadcastMessage reaches cam and all its children.
            if (  this.volumePos  !=  this.lastVolumePos   )
            {
                PlayerPrefs .SetFloat ( "volumeSet"  ,  this.volumePos ) ;
                this.lastVolumePos  =  this.volumePos ;
                this.cam .BroadcastMessage ( "updateVolume"  ,  this.volumePos, SendMessageOptions  .  DontRequireReceiver ) ;
            }
        }
    }

    /// <summary>
    /// Draws each checkbox from its flag, checkOn for 0 and checkOff for anything else. While
    /// canShadow is false the shadow box keeps whatever texture it already has. Called from Start;
    /// after that, updateCheckbox keeps each texture in step with its flag.
    /// </summary>
    public virtual void initialOptionsUpdate (  )
    {
        if (  this.canShadow  ==  true   )
        {
            if (  this.shadowSet  ==  0   )
            {
                this.shadowBox .texture  =  this.checkOn ;
            }
            else
            {
                this.shadowBox .texture  =  this.checkOff ;
            }
        }

        if (  this.dofSet  ==  0   )
        {
            this.dofBox .texture  =  this.checkOn ;
        }
        else
        {
            this.dofBox .texture  =  this.checkOff ;
        }

        if (  this.bloomSet  ==  0   )
        {
            this.bloomBox .texture  =  this.checkOn ;
        }
        else
        {
            this.bloomBox .texture  =  this.checkOff ;
        }

        if (  this.sunshaftSet  ==  0   )
        {
            this.sunshaftsBox .texture  =  this.checkOn ;
        }
        else
        {
            this.sunshaftsBox .texture  =  this.checkOff ;
        }

        if (  this.contrastSet  ==  0   )
        {
            this.contrastBox .texture  =  this.checkOn ;
        }
        else
        {
            this.contrastBox .texture  =  this.checkOff ;
        }

        if (  this.vignetteSet  ==  0   )
        {
            this.vignetteBox .texture  =  this.checkOn ;
        }
        else
        {
            this.vignetteBox .texture  =  this.checkOff ;
        }

        if (  this.grainSet  ==  0   )
        {
            this.grainBox .texture  =  this.checkOn ;
        }
        else
        {
            this.grainBox .texture  =  this.checkOff ;
        }

        if (  this.tutorialSet  ==  0   )
        {
            this.tutorialBox .texture  =  this.checkOn ;
        }
        else
        {
            this.tutorialBox .texture  =  this.checkOff ;
        }
    }

    /// <summary>
    /// Coroutine for the back row: the 0.05 second wait puts the hiding and the turnOnMenu message
    /// in a later frame than the button release. turnOffOptions runs before the message, so the
    /// options screen is hidden before the menu is told to show.
    /// </summary>
    public virtual IEnumerator backToMenu (  )
    {
        yield return new WaitForSeconds ( 0.05f ) ;
        this.turnOffOptions (  ) ;
        this.menu .BroadcastMessage ( "turnOnMenu"  ,  SendMessageOptions  .  DontRequireReceiver ) ;
    }

    /// <summary>
    /// Shows the screen and accepts input again, with the selection reset to row 1. Every row gets
    /// its unselected colours, and the shadow row gets dimmed colours when canShadow is false.
    /// Enables this object's own GUITexture and every linked element, the same set turnOffOptions
    /// disables.
    /// </summary>
    public virtual void turnOnOptions (  )
    {
        this.usingOptions  =  true ;
        this.controllerPos   =   1 ;

        if (  this.canShadow  ==  true   )
        {
            // Vector4 converts implicitly to Color as (r, g, b, a); unselected text is opaque
            // white and boxes are half-transparent grey.
            this.shadows .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
            this.shadowBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        }
        else
        {
            this.shadows .guiText .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
            this.shadowBox .guiTexture .color  =   new Vector4 ( 0.25f, 0.25f, 0.25f, 0.25f ) ;
        }

        this.dof .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.dofBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.bloom .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.bloomBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.sunshafts .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.sunshaftsBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.contrast .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.contrastBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.vignette .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.vignetteBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.grain .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.grainBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.tutorial .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.tutorialBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.volumeText .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.volumeBg .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.volumeSlider .guiTexture .color  =   new Vector4 ( 0.25f, 0.25f, 0.25f, 0.5f ) ;
        this.back .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.guiTexture .enabled  =  true ;
        this.shadows .enabled  =  true ;
        this.shadowBox .enabled  =  true ;
        this.dof .enabled  =  true ;
        this.dofBox .enabled  =  true ;
        this.bloom .enabled  =  true ;
        this.bloomBox .enabled  =  true ;
        this.sunshafts .enabled  =  true ;
        this.sunshaftsBox .enabled  =  true ;
        this.contrast .enabled  =  true ;
        this.contrastBox .enabled  =  true ;
        this.vignette .enabled  =  true ;
        this.vignetteBox .enabled  =  true ;
        this.grain .enabled  =  true ;
        this.grainBox .enabled  =  true ;
        this.tutorial .enabled  =  true ;
        this.tutorialBox .enabled  =  true ;
        this.volumeText .enabled  =  true ;
        this.volumeBg .enabled  =  true ;
        this.volumeSlider .enabled  =  true ;
        this.back .enabled  =  true ;
    }

    /// <summary>
    /// Hides this object's GUITexture and every linked element, stops Update from reading input and
    /// resets the selection to row 1. Flags and checkbox textures stay as they are.
    /// </summary>
    public virtual void turnOffOptions (  )
    {
        this.usingOptions  =  false ;
        this.controllerPos   =   1 ;
        this.guiTexture .enabled  =  false ;
        this.shadows .enabled  =  false ;
        this.shadowBox .enabled  =  false ;
        this.dof .enabled  =  false ;
        this.dofBox .enabled  =  false ;
        this.bloom .enabled  =  false ;
        this.bloomBox .enabled  =  false ;
        this.sunshafts .enabled  =  false ;
        this.sunshaftsBox .enabled  =  false ;
        this.contrast .enabled  =  false ;
        this.contrastBox .enabled  =  false ;
        this.vignette .enabled  =  false ;
        this.vignetteBox .enabled  =  false ;
        this.grain .enabled  =  false ;
        this.grainBox .enabled  =  false ;
        this.tutorial .enabled  =  false ;
        this.tutorialBox .enabled  =  false ;
        this.volumeText .enabled  =  false ;
        this.volumeBg .enabled  =  false ;
        this.volumeSlider .enabled  =  false ;
        this.back .enabled  =  false ;
    }

    /// <summary>
    /// Resets every row to its unselected colour, then highlights only the row at controllerPos. If
    /// a new row is added, it must be added to both parts. A locked shadow row keeps its dimmed colour.
    /// </summary>
    public virtual void updatePos (  )
    {
        if (  this.canShadow  ==  true   )
        {
            this.shadows .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
            this.shadowBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        }
        this.dof .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.dofBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.bloom .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.bloomBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.sunshafts .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.sunshaftsBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.contrast .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.contrastBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.vignette .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.vignetteBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.grain .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.grainBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.tutorial .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.tutorialBox .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.volumeText .guiText .color  =   new Vector4 ( 1.0f, 1.0f, 1.0f, 1.0f ) ;
        this.volumeBg .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
        this.volumeSlider .guiTexture .color  =   new Vector4 ( 0.25f, 0.25f, 0.25f, 0.5f ) ;
        this.back .guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;

        if (  this.controllerPos  ==  1   )
        {
            if (  this.canShadow  ==  true   )
            {
                this.shadows .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
                this.shadowBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
            }
            else
            {
                // Selecting the locked shadow row sets the same dimmed colours as turnOnOptions,
                // so no highlight appears on it.
                this.shadows .guiText .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
                this.shadowBox .guiTexture .color  =   new Vector4 ( 0.25f, 0.25f, 0.25f, 0.25f ) ;
            }
        }

        if (  this.controllerPos  ==  2   )
        {
            this.dof .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.dofBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }

        if (  this.controllerPos  ==  3   )
        {
            this.bloom .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.bloomBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }

        if (  this.controllerPos  ==  4   )
        {
            this.sunshafts .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.sunshaftsBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }

        if (  this.controllerPos  ==  5   )
        {
            this.contrast .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.contrastBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }

        if (  this.controllerPos  ==  6   )
        {
            this.vignette .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.vignetteBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }

        if (  this.controllerPos  ==  7   )
        {
            this.grain .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.grainBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }

        if (  this.controllerPos  ==  8   )
        {
            this.tutorial .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.tutorialBox .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }

        if (  this.controllerPos  ==  9   )
        {
            this.volumeText .guiText .color  =   new Vector4 ( 0.0f, 0.5f, 1.0f, 1.0f ) ;
            this.volumeBg .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
            // The slider's selected colour is a darker blue than the other boxes, matching its
            // darker unselected grey.
            this.volumeSlider .guiTexture .color  =   new Vector4 ( 0.0f, 0.125f, 0.25f, 0.5f ) ;
        }

        // The back row has only a texture, so only its colour changes.
        if (  this.controllerPos  ==  10   )
        {
            this.back .guiTexture .color  =   new Vector4 ( 0.0f, 0.25f, 1.0f, 0.5f ) ;
        }
    }

    /// <summary>
    /// Toggles the flag for row pos, swaps its box texture to match and saves it under the key of
    /// the same name. A flag of 0 becomes 1 and any other value becomes 0; for example, dofSet 0 at
    /// pos 2 becomes 1, dofBox shows checkOff and dofSet is stored as 1. Row 1 is ignored while
    /// canShadow is false, and a pos outside 1 to 8 toggles nothing. updateEffects is broadcast to
    /// cam and its children after every call, even when nothing changed.
    /// </summary>
    public virtual void updateCheckbox ( int pos )
    {
        if (  this.canShadow  ==  true  &&  pos  ==  1   )
        {
            if (  this.shadowSet  ==  0   )
            {
                this.shadowSet  =  1 ;
                this.shadowBox .texture  =  this.checkOff ;
            }
            else
            {
                this.shadowSet  =  0 ;
                this.shadowBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "shadowSet"  ,  this.shadowSet ) ;
        }

        if (  pos  ==  2   )
        {
            if (  this.dofSet  ==  0   )
            {
                this.dofSet  =  1 ;
                this.dofBox .texture  =  this.checkOff ;
            }
            else
            {
                this.dofSet  =  0 ;
                this.dofBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "dofSet"  ,  this.dofSet ) ;
        }

        if (  pos  ==  3   )
        {
            if (  this.bloomSet  ==  0   )
            {
                this.bloomSet  =  1 ;
                this.bloomBox .texture  =  this.checkOff ;
            }
            else
            {
                this.bloomSet  =  0 ;
                this.bloomBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "bloomSet"  ,  this.bloomSet ) ;
        }

        if (  pos  ==  4   )
        {
            if (  this.sunshaftSet  ==  0   )
            {
                this.sunshaftSet  =  1 ;
                this.sunshaftsBox .texture  =  this.checkOff ;
            }
            else
            {
                this.sunshaftSet  =  0 ;
                this.sunshaftsBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "sunshaftSet"  ,  this.sunshaftSet ) ;
        }

        if (  pos  ==  5   )
        {
            if (  this.contrastSet  ==  0   )
            {
                this.contrastSet  =  1 ;
                this.contrastBox .texture  =  this.checkOff ;
            }
            else
            {
                this.contrastSet  =  0 ;
                this.contrastBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "contrastSet"  ,  this.contrastSet ) ;
        }

        if (  pos  ==  6   )
        {
            if (  this.vignetteSet  ==  0   )
            {
                this.vignetteSet  =  1 ;
                this.vignetteBox .texture  =  this.checkOff ;
            }
            else
            {
                this.vignetteSet  =  0 ;
                this.vignetteBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "vignetteSet"  ,  this.vignetteSet ) ;
        }

        if (  pos  ==  7   )
        {
            if (  this.grainSet  ==  0   )
            {
                this.grainSet  =  1 ;
                this.grainBox .texture  =  this.checkOff ;
            }
            else
            {
                this.grainSet  =  0 ;
                this.grainBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "grainSet"  ,  this.grainSet ) ;
        }

        if (  pos  ==  8   )
        {
            if (  this.tutorialSet  ==  0   )
            {
                this.tutorialSet  =  1 ;
                this.tutorialBox .texture  =  this.checkOff ;
            }
            else
            {
                this.tutorialSet  =  0 ;
                this.tutorialBox .texture  =  this.checkOn ;
            }

            PlayerPrefs .SetInt ( "tutorialSet"  ,  this.tutorialSet ) ;
        }

        this.cam .BroadcastMessage ( "updateEffects"  ,  SendMessageOptions  .  DontRequireReceiver ) ;
    }
}
