/*
 * Makes this object's GUITexture act as a back button: a left press while the pointer is over it
 * darkens the texture, and on release the texture is restored and, if the pointer is still over
 * it, backToMenu is sent up the hierarchy.
 */
using UnityEngine;

[System.Serializable]
public class optionsBackMouse : MonoBehaviour
{
    private bool over ;

    public void OnMouseEnter (  )
    {
        this.over  =  true ;
    }

    public void OnMouseExit (  )
    {
        this.over  =  false ;
    }

    public virtual void Update (  )
    {
        if (  Input .GetMouseButtonDown ( 0  )  &&  this.over   )
        {
            this.guiTexture .color  =   new Vector4 ( 0.25f, 0.25f, 0.25f, 0.5f ) ;
        }

        if (  Input .GetMouseButtonUp ( 0  )   )
        {
            // Only the darkened press colour is restored, so a release that started elsewhere
            // leaves the colour alone.
            if (  this.guiTexture .color  ==   new Color ( 0.25f, 0.25f, 0.25f, 0.5f )   )
            {
                this.guiTexture .color  =   new Vector4 ( 0.5f, 0.5f, 0.5f, 0.5f ) ;
            }

            if (  this.over  ==  true   )
            {
                this.gameObject .SendMessageUpwards ( "backToMenu"  ,  SendMessageOptions  .  DontRequireReceiver ) ;
            }
        }
    }
}
