/*
 * Each frame writes Speed into a text label, coloured red when its absolute value exceeds
 * SpeedLimit and green otherwise, so negative speeds compare by magnitude. Start only logs
 * unassigned references.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimiterIndicatorBehaviour : MonoBehaviour
{
    #region Fields


    public FloatReference Speed;
    public FloatReference SpeedLimit;
    public Text Text;

    #endregion /Fields


    #region Functions - MonoBehaviour

    private void Start()
    {
        if (FloatReference.IsNull(Speed))
        {
            LogFunctions.LogNullReference(name, "Speed");
        }

        if (FloatReference.IsNull(SpeedLimit))
        {
            LogFunctions.LogNullReference(name, "SpeedLimit");
        }
    }

    private void Update()
    {
        Text.color = Mathf.Abs(Speed) > SpeedLimit ? Color.red : Color.green;
        Text.text = Speed.ToString();
    }


    #endregion /Functions

}
