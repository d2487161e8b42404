/*
 * Steps this object's material through five instruction textures, one per CheapJoystick tap, with
 * a one-second cooldown between taps. After the fifth texture it returns to the first, moves
 * IntroLogic's page back by 30, resets IntroLogic's delay and shuffleR, and plays selectok's
 * sound.
 */
using UnityEngine;

public class InstructionLogic : MonoBehaviour
{
    public Texture tex1;
    public Texture tex2;
    public Texture tex3;
    public Texture tex4;
    public Texture tex5;
    public float delay = 1;
    public int cnt = 1;
    public GameObject selectok;
    public virtual void Start()
    {
        delay = 1;
    }

    public virtual void Update()
    {
        // The cooldown counts down only while positive, so it can end slightly below zero, which
        // the tap check below still accepts.
        if (!(delay <= 0))
        {
            delay -= Time.deltaTime;
        }

        if (((CheapJoystick)gameObject.GetComponent(typeof(CheapJoystick))).tapCount > 0 && !(delay > 0))
        {
            delay = 1;
            cnt++;
            if (cnt == 2)
            {
                renderer.material.SetTexture("_MainTex", tex2);
            }

            if (cnt == 3)
            {
                renderer.material.SetTexture("_MainTex", tex3);
            }

            if (cnt == 4)
            {
                renderer.material.SetTexture("_MainTex", tex4);
            }

            if (cnt == 5)
            {
                renderer.material.SetTexture("_MainTex", tex5);
            }

            // A tap while on texture five makes cnt 6, which wraps it to 1 and hands control back
            // to IntroLogic; for example, page 40 becomes 10.
            if (cnt == 6)
            {
                cnt = 1;
                renderer.material.SetTexture("_MainTex", tex1);
                ((IntroLogic)GameObject.Find("IntroLogic").GetComponent(typeof(IntroLogic))).shuffleR = 0.25f;
                ((IntroLogic)GameObject.Find("IntroLogic").GetComponent(typeof(IntroLogic))).delay = 0.5f;
                ((IntroLogic)GameObject.Find("IntroLogic").GetComponent(typeof(IntroLogic))).page = ((IntroLogic)GameObject.Find("IntroLogic").GetComponent(typeof(IntroLogic))).page - 30;
                selectok.audio.Play();
            }
        }
    }
}
