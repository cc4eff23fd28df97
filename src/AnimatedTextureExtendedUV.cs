using UnityEngine;
[System.Serializable]
public class AnimatedTextureExtendedUV : MonoBehaviour
{
    public int colCount =  4;
    public int rowCount =  4;
 
    public int rowNumber =  0;
    public int colNumber =  0;
    /// <summary>
    /// Must be above zero, or the modulo divides by zero.
    /// </summary>
    public int totalCells =  4;
    public int fps =  10;
    public Vector2 offset ;
 
    public virtual void Update ()
    {
        SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
    }
   
    public virtual void SetSpriteAnimation (int colCount , int rowCount , int rowNumber , int colNumber , int totalCells , int fps )
    {
        // Calculate index
		int index =  (int)(Time.time * fps);
        // Repeat when exhausting all cells
        index = index % totalCells;
 
        // Size of every cell
        Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
 
        // split into horizontal and vertical index
		int uIndex =  index % colCount;
				// With colCount 4, index 6 sits in column 2 of row 1.
				int vIndex =  index / colCount;
 
        // build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
		offset = new Vector2  ((uIndex+colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);
 
        // Accessing renderer.material gives this renderer its own material instance, so other
        // objects keep their offset.
        renderer.material.SetTextureOffset("_MainTex",offset);
        renderer.material.SetTextureScale("_MainTex",size);
    }
}
