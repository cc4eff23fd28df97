/*
 * Fills this object's GUIText and the linked warning GUIText with fixed multi-line prompts about
 * choosing a slot for a new game.
 */
using UnityEngine;

[System.Serializable]
public class newGameInfo : MonoBehaviour
{
    public GUIText warning ;
    public virtual void Start (  )
    {
        this.guiText.text  =   ( "Select the slot you\n"  +   "want to save your\n"  )   +   "new game in."  ;
        this.warning.text  =   ( "Warning: This will\n"  +   "overwrite any content\n"  )   +   "saved in the slot you\n"  +   "choose!"  ;
    }
}
