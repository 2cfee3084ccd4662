/*
 * Drives one unit on a camp battle track. Show fills the name, kill label and hp bar from a unit
 * message and starts a 0.15 s frame timer for the sprite. A 2D trigger reports a meeting with
 * another unit to CampTuiController and retries every 0.2 s until the controller accepts the pair.
 * The kill count sets the colour of the name and kill labels. The local player's own unit also
 * gets its marker sprite shown.
 */
using ProtoMsg;
using UnityEngine;


public class CampTuiRoleScript : MonoBehaviour
{
	public userUnitInfo user;
	public UILabel label_Name;
	public UILabel label_Kill;
	public UISprite sprite_NanOrNv;
	public UISprite sprite_Hp;
    public UISprite sprite_Jt;
    public GameObject obj;
	CampTuiRoleScript enemy;


	public void Show(userUnitInfo msg)
	{
		// Clearing isCollider lets a later trigger start a fresh report for this unit.
		isCollider = false;
		this.user = msg;
		string str = msg.charid.ToString();
		label_Name.text = msg.name;
		UpdateNameColor((int)msg.killnum, msg.charid);
		// hp is read as a percentage, so an hp of 75 gives a fill of 0.75.
		sprite_Hp.fillAmount = msg.hp / 100f;
		if (msg.sex == 1)
		{
			SetInterval.Start(UpdateSpriteNameNan, 0.15f);
			sprite_NanOrNv.spriteName = "nan";
		}
		else
		{
			SetInterval.Start(UpdateSpriteNameNv, 0.15f);
			sprite_NanOrNv.spriteName = "nv";
		}
	}



	public void Hide()
	{
		SetInterval.Clear(UpdateCollider);
	}

	/// <summary>
	/// Only contact with a collider named Sprite_nannv_Right counts as a meeting. The other unit is
	/// found from that collider's parent CampTuiRoleScript.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "Sprite_nannv_Right")
		{
			enemy = other.GetComponentInParent<CampTuiRoleScript>();
			isCollider = CampTuiController.Instance.UpdateRoleCollider(this, enemy);
			// If the controller did not accept the pair at once, UpdateCollider keeps retrying.
			SetInterval.Start(UpdateCollider, 0.2f);

			NguiParticle effect = NguiParticle.GetParticle("10001247");
			SingletonInstance<SoundManager>.Instance.Play(310001);
            effect.transform.parent = CampTuiController.campTuiBattle.transform;
            effect.RenderQueue = CampTuiController.effectDepth;
            // The effect goes midway between the two units on x and 70 units below this unit's y.
            // For x values of 100 and 300 it lands at 200.
            float x;
            if (this.obj.transform.position.x > enemy.obj.transform.position.x)
            {
                x = (this.obj.transform.position.x + enemy.obj.transform.position.x) / 2;
            }
            else
            {
                x = (this.obj.transform.position.x + enemy.obj.transform.position.x) / 2;
            }
			effect.transform.position = new Vector3(x, this.obj.transform.position.y - 70f, this.obj.transform.position.z);
		}
	}

	/// <summary>
	/// The kill label is shown only for a nonzero count. isTrue adds a score pop-up, but only on
	/// the local player's unit, using the score the controller gives for this kill count.
	/// </summary>
	public void UpdateNameColor(int killNum, ulong charid, bool isTrue = false)
	{
		if (killNum == 0)
		{
			label_Kill.enabled = false;
		}
		else
		{
			label_Kill.enabled = true;
		}


		if (Global.ActorInfo.UserID == charid)
		{
            sprite_Jt.gameObject.SetActive(true);
			if (isTrue)
			{
				int score = CampTuiController.Instance.GetAddScore(killNum);
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("个人积分+") + score + LanguageXml.GetLanguage("，阵营积分+") + score, 1.5f);
			}
		}


		// Kill count bands: 0–4 white, 5–9 green, 10–19 yellow, 20–29 blue, 30–39 orange, 40–49
		// purple, 50 and up red. A negative count matches no band, so both labels keep their
		// previous colour.
		if (killNum >= 0 && killNum <= 4)
		{
            label_Name.color = Color.white;
			label_Kill.color = Color.white;
		}
		else if (killNum >= 5 && killNum <= 9)
		{
            label_Name.color = Color.green;
			label_Kill.color = Color.green;
		}
		else if (killNum >= 10 && killNum <= 19)
		{
            label_Name.color = Color.yellow;
			label_Kill.color = Color.yellow;
		}
		else if (killNum >= 20 && killNum <= 29)
		{
            label_Name.color = Color.blue;
			label_Kill.color = Color.blue;
		}
		else if (killNum >= 30 && killNum <= 39)
		{
            label_Name.color = new Color(255f / 255f, 121f / 255f, 0);
            label_Kill.color = new Color(255f / 255f, 121f / 255f, 0);
		}
		else if (killNum >= 40 && killNum <= 49)
		{
            label_Name.color = new Color(104f / 255f, 0, 255f / 255f);
            label_Kill.color = new Color(104f / 255f, 0, 255f / 255f);
		}
		else if (killNum >= 50)
		{
            label_Name.color = Color.red;
			label_Kill.color = Color.red;
		}
		label_Kill.text = LanguageXml.GetLanguage("【") + killNum + LanguageXml.GetLanguage("杀】");
	}

	public void UpdateHpSlider(uint hp)
	{
		// Uses the same percentage scale as Show.
		sprite_Hp.fillAmount = hp / 100f;
	}

	public void UpdateRolePathOver()
	{
		CampTuiController.Instance.UpdateRolePathOver(this);
	}

	bool isCollider = false;
	int findCount = 0;
	/// <summary>
	/// Retries reporting the meeting each tick and clears itself once isCollider is true. That
	/// happens when the controller accepts the pair or the enemy is gone. It also happens after
	/// more than 20 failed tries, which is when a channel sync is requested.
	/// </summary>
	void UpdateCollider()
	{
		if (isCollider)
		{
			SetInterval.Clear(UpdateCollider);
		}
		else
		{
			findCount++;
			isCollider = CampTuiController.Instance.UpdateRoleCollider(this, enemy);
            Debug.Log(LanguageXml.GetLanguage("找不到次数") + findCount);
			if (enemy == null)
			{
				isCollider = true;
				return;
			}
			if (findCount > 20)
			{
				isCollider = true;
                CampTuiManager.Instance.stReqSyncChannel_CS(null);
                Debug.Log(LanguageXml.GetLanguage("同步") + "my:" + this.user.charid + "enemy:" + enemy.user.charid);
			}
		}
	}

	int nanCount = 0;
	/// <summary>
	/// Cycles through four frames, one per tick: counts 1, 2 and 3 show nan1, nan2 and nan3, and
	/// every fourth count shows plain nan.
	/// </summary>
	void UpdateSpriteNameNan()
	{
		if (obj == null)
		{
			SetInterval.Clear(UpdateSpriteNameNan);
		}

		nanCount++;
		if (nanCount % 4 == 0)
		{
			sprite_NanOrNv.spriteName = "nan";
		}
		else
		{
			sprite_NanOrNv.spriteName = "nan" + nanCount % 4;
		}
	}

	/// <summary>
	/// Runs the same four-frame cycle with the nv names and shares the nanCount counter.
	/// </summary>
	void UpdateSpriteNameNv()
	{
		if (obj == null)
		{
			SetInterval.Clear(UpdateSpriteNameNv);
		}

		nanCount++;
		if (nanCount % 4 == 0)
		{
			sprite_NanOrNv.spriteName = "nv";
		}
		else
		{
			sprite_NanOrNv.spriteName = "nv" + nanCount % 4;
		}
	}
}
