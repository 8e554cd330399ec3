/*
 * Shows a progress arc by picking a frame of a sprite sequence from a 0 to 1 amount.
 */
using UnityEngine;

public class LogoLoader : MonoBehaviour
{
    public GameObject spinner;
    
    private Sprite[] arcSprites;
    
    void Start()
    {
    	arcSprites = Resources.LoadAll<Sprite>( "Sprites/BlueArc/circle_blue_animation" );
    }
    
    public void SetAmount(float amount){
        // With 11 sprites, 0.5 maps to frame 5. Frame 0 hides the spinner.
        int index = (int)Mathf.Floor(amount * (arcSprites.Length - 1f));  
    	spinner.GetComponent<SpriteRenderer>().sprite = arcSprites[index];
    	if (index == 0){
	    	spinner.SetActive(false);
    	} else {
	    	spinner.SetActive(true);
    	}
 
    }
    
}
