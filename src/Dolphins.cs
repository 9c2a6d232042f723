/*
 * Restores the sound on/off choice from PlayerPrefs, toggles it, shares a fixed message, loads the
 * Game scene after a short delay, and loops the dolphin animation with two splash animations. The
 * choice is stored under "voice" as 1 for on and -1 for off, and the Voice button's sprite and
 * scale show which state holds. The canReplay flag keeps Update from starting a second splash
 * coroutine while one is still waiting.
 */
using UnityEngine;
using System.Collections;

public class Dolphins : MonoBehaviour {
    private tk2dSpriteAnimator anim;
    public tk2dSprite Voice;//声音按钮
    public tk2dSpriteAnimator water_1;//水花1
    public tk2dSpriteAnimator water_2;//水花2
    bool canReplay;
	// Use this for initialization
	void Start () {
		canReplay=true;
		anim = GetComponent<tk2dSpriteAnimator>();
        // A first run has no key, so sound starts on.
        if (!PlayerPrefs.HasKey("voice"))
        {
            PlayerPrefs.SetInt("voice", 1);
        }
        //声音打开
        if (PlayerPrefs.GetInt("voice") == 1)
        {
            Sound.Instance.SoundSource.Play();
            Sound.Instance.SoundSource1.Play();
            Sound.Instance.StartbackSound();
            Voice.transform.localScale = new Vector3(1, 1, 1);
            Voice.SetSprite("10");
        }
        //声音关闭
        if (PlayerPrefs.GetInt("voice") == -1)
        {
            Sound.Instance.SoundSource.Stop();
            Sound.Instance.SoundSource1.Stop();
            Voice.SetSprite("$RFX9Q09(2)");
            Voice.transform.localScale = new Vector3(3.3f, 3.3f, 1);
        }
	}
    //声音设置
    void CloseVoice()
    {
        // Multiplying by -1 flips 1 to -1 and back; a stored 0 would stay 0, and neither branch
        // below would run.
        PlayerPrefs.SetInt("voice", PlayerPrefs.GetInt("voice") * (-1));
        if (PlayerPrefs.GetInt("voice") == 1)
        {
            Sound.Instance.SoundSource.Play();
            Sound.Instance.StartbackSound();
            Voice.SetSprite("10");
            Voice.transform.localScale = new Vector3(1, 1, 1);
        }
        if (PlayerPrefs.GetInt("voice") == -1)
        {
            Sound.Instance.SoundSource.Stop();
            Voice.SetSprite("$RFX9Q09(2)");
            Voice.transform.localScale = new Vector3(3.3f, 3.3f, 1);
        }
    }
    //分享设置
    void share()
    {
        
        string content = "快和我一起玩海豚酷跑吧，更多欢乐等着你！！" + "http://store.keke.cn/product/0000/552/403_1.html?from=1152_1";
		EasySDK.CallShare(content);
    }

    //游戏开始，跳到游戏关卡
    void GameStart() {
        Sound.Instance.EnterSound();
        // The 0.3 second wait in stap lets the enter sound start before the Game scene loads; the
        // coroutine is started by name, so this string must match the method name exactly.
        StartCoroutine("stap");
    }

    IEnumerator stap()
    {
        yield return new WaitForSeconds(0.3f);
        Application.LoadLevel("Game");
    }

    //水花激活
    IEnumerator Step()
    {
        yield return new WaitForSeconds(0.02f);
        water_1.Play("Water1");
        anim.Play("Dolphins");
        canReplay = true;
    }
	
	// Update is called once per frame
	void Update () {
        // canReplay is cleared here and set again only after Step replays the dolphin, so one
        // finished animation triggers one splash cycle.
        if (anim.IsPlaying("Dolphins")==false && canReplay == true)
        {
            water_2.Play("Water1");
            StartCoroutine("Step");
            canReplay = false;
        }
		// GetKeyDown is true only on the frame the key goes down, so holding it exits once.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EasySDK.CallExit();
		}
	}


}
