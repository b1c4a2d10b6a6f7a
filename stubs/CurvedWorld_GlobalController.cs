// Stand-in for the Curved World shader controller, a renderer's part: it keeps the global bend and fog
// colour that the game sets, and draws nothing.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_GlobalController : MonoBehaviour
    {
        public float _V_CW_Y_Bend_Size_GLOBAL;
        public Color _V_CW_Fog_Color_GLOBAL;
    }
}
