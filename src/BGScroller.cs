using UnityEngine;

public class BGScroller : MonoBehaviour {

    public float scrollSpeed;
    public float fixedX;
    private float y = 0f;

    private InGameGUI inGameGUI;

    private Vector3 startPosition;

    private void Awake(){
        //check if level is ingame
        if( Application.loadedLevel == 3 ){
            //get 'GameMechanics' object
            GameObject obj = GameObject.FindWithTag("GameMechanics");
            if( obj != null ){
                //get 'InGameGUI' script from 'GameMechanics' object
                inGameGUI = obj.GetComponent<InGameGUI>();
            }

            //check if 'inGameGUI' script not found
            if( inGameGUI == null ){
                Debug.Log("Cannot find 'GameMechanics' script");
            }
        }
    }

    /// <summary>
    /// Level 0 is tested first, so the menu never reads inGameGUI, which Awake only looks up in
    /// level 3. A scrollSpeed of -70 moves y by -0.01 per step, and adding 1 below -1 keeps the
    /// offset small.
    /// </summary>
    private void FixedUpdate(){
        //check if level is in main menu
        //or not ingame (paused)
        if( Application.loadedLevel == 0 || !inGameGUI.pauseWindowActive){
            //update 'y'
            y += scrollSpeed/7000;
        }

        //check if 'y' value is
        //out of range
        if( y <= -1f){
            //subtract 1
            y+=1;
        }

        //update offset
        renderer.material.mainTextureOffset = new Vector2(fixedX,y);
    }

}
