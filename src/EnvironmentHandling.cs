/*
 * Slowly bends the curved world left and right and provides a stepwise fog colour blend. A
 * repeating ChangePath picks a new random bend target every five seconds, and FixedUpdate moves
 * the global Y bend toward it a small step at a time.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;
public class EnvironmentHandling : MonoBehaviour {
    public CurvedWorld_GlobalController curvedWorld;
    bool isChangePath;
    int xPathValue;
    int yPathValue;
    public float upDownPathChangeSpeed = 0.001f;
    public float leftRightPathChangeSpeed = 0.001f;
    int colorValueIndex;
    float currentFogRValue ;
    float reqFogRValue;
    float currentFogGValue ;
    float reqFogGValue;
    float currentFogBValue ;
    float reqFogBValue;
    public float colorChangeSpeed = 0.005f;
    float dlCurrentR;
    float dlCurrentG;
    float dlCurrentB;
    float dlReqR ;
    float dlReqG;
    float dlReqB;
    public float dlColorChangeSpeed = 0.05f;
    public Colors[] colors;
    void OnEnable()
    {
      
    }
    void Start()
    {
     
      // The first path change comes after five seconds, then one every five seconds.
      InvokeRepeating("ChangePath",5f,5f);
    }
	
	void FixedUpdate () {
           if (isChangePath)
        {
            
            // Each fixed step moves the bend by at most leftRightPathChangeSpeed, so going from 0
            // to 14 at the default 0.001 takes 14000 steps.
            curvedWorld._V_CW_Y_Bend_Size_GLOBAL = Mathf.MoveTowards( curvedWorld._V_CW_Y_Bend_Size_GLOBAL,yPathValue,leftRightPathChangeSpeed);
            
            
        }
        
	}
    public void ChangePath()
    {
        Debug.Log("Change path");
        isChangePath = true;
        
        // The target runs from -15 to 14, since integer Random.Range excludes the upper bound.
        yPathValue = Random.Range(-15, 15);
       
    }
   

    /// <summary>
    /// Moves each fog channel at most colorChangeSpeed toward the target per call, so it must be
    /// called repeatedly: red from 0 to 1 at 0.005 takes 200 calls. The current values start at 0
    /// and are then read back from RenderSettings.
    /// </summary>
    public void ChangeColor(float rValue, float gValue, float bValue)
    {
         RenderSettings.fogColor = new Color(Mathf.MoveTowards(currentFogRValue,rValue, colorChangeSpeed), Mathf.MoveTowards(currentFogGValue, gValue, colorChangeSpeed), Mathf.MoveTowards(currentFogBValue, bValue, colorChangeSpeed));
        curvedWorld._V_CW_Fog_Color_GLOBAL = new Color(Mathf.MoveTowards(currentFogRValue,rValue, colorChangeSpeed), Mathf.MoveTowards(currentFogGValue, gValue, colorChangeSpeed), Mathf.MoveTowards(currentFogBValue, bValue, colorChangeSpeed));
        currentFogRValue = RenderSettings.fogColor.r;
        currentFogGValue = RenderSettings.fogColor.g;
        currentFogBValue = RenderSettings.fogColor.b;
    }
    [System.Serializable]
    public class Colors
    {
        public float rvalue;
        public float gValue;
        public float bValue;
        public float dlRValue;
        public float dlGValue;
        public float dlBValue;
    }
}
