/*
 * Animates the first-person pickaxe. Update eases its holder up or down toward a target height set
 * by ShowPickAxe and HidePickAxe, and it hides the pickaxe renderer while the player is in map
 * mode. AnimUsePickAxe plays one swing at a time: forward to the hit angle, then back to the rest
 * angle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class PlayerAnimation : MonoBehaviour
{

    public GameObject pickAxeHelper;
    public GameObject pickAxeObject;

    float xAngle = 320;
    float yAngle = 15;
    float zAngle = 1;

    float PickAxeActivePos = -0.122f;
    float PickAxeHidePos = -0.21f;
   
    /// <summary>
    /// Target local Y; Update covers 5*deltaTime of the remaining gap per frame and keeps X and Z
    /// unchanged.
    /// </summary>
    float PickAxeNextPos = -0.122f;


    float middleAngle = 330;
    float hitAngle = 390;

    bool canAnimPickAxe = true;

    float speed = 250;




    // Use this for initialization
    void Start()
    {
        // The swing's rest angle is 330, which replaces the 320 set on the field.
        xAngle = middleAngle;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 localHelperPos = pickAxeHelper.transform.localPosition;
        pickAxeHelper.transform.localPosition = Vector3.Lerp(pickAxeHelper.transform.localPosition, new Vector3(localHelperPos.x, PickAxeNextPos, localHelperPos.z), 5 * Time.deltaTime);

        if (Player.state == Player.State.useMap)
        {
            pickAxeObject.GetComponent<Renderer>().enabled = false;
        }else
        {
            pickAxeObject.GetComponent<Renderer>().enabled = true;
        }
    }

    public void AnimUsePickAxe()
    {
        StartCoroutine(AnimUsePickAxeIe());
    }

    /// <summary>
    /// While a swing runs, canAnimPickAxe makes further calls return at once. X goes from 330 to
    /// 390 at 250 degrees per second, about 0.24 s, then back for another 0.24 s. Y and Z turn at
    /// half speed; e.g. Y's 20-degree move takes 0.16 s, so they arrive before X does.
    /// </summary>
    IEnumerator AnimUsePickAxeIe()
    {
        if (canAnimPickAxe)
        {

            canAnimPickAxe = false;
            xAngle = middleAngle;
            while (xAngle < hitAngle)
            {
                Swing(false, hitAngle, -5, 16);

                yield return null;
            }



            while (xAngle > middleAngle)
            {
                Swing(false, middleAngle, 15, 1);

                yield return null;
            }

            canAnimPickAxe = true;
        }

    }

    /// <summary>
    /// The angles are kept in these floats rather than read back from the transform, so X can run
    /// past 360 to 390 without wrapping.
    /// </summary>
    void Swing(bool wayForward, float nextAngleX, float nextAngleY, float nextAngleZ)
    {

        xAngle = Mathf.MoveTowards(xAngle, nextAngleX, speed * Time.deltaTime);
        yAngle = Mathf.MoveTowards(yAngle, nextAngleY, (speed / 2) * Time.deltaTime);
        zAngle = Mathf.MoveTowards(zAngle, nextAngleZ, (speed / 2) * Time.deltaTime);

        pickAxeHelper.transform.localEulerAngles = new Vector3(xAngle, yAngle, zAngle);
    }

    public void ShowPickAxe()
    {
        PickAxeNextPos = PickAxeActivePos;
    }

    public void HidePickAxe()
    {
        PickAxeNextPos = PickAxeHidePos;
    }
}
