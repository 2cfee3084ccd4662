/*
 * Shows a kill-count badge whose sprites depend on the count, then destroys itself once its
 * TweenPosition finishes.
 */
using UnityEngine;

public class CampTuiKillScript : MonoBehaviour {

	public UISprite sprite_Bg;
	public UISprite sprite_dan;
	public UISprite sprite_Shuang1;
	public UISprite sprite_Shuang2;
	
	public void Init(int killCount)
	{
		// Counts 3, 5 and 8 show one digit sprite, for example 5 sets "5s".
		if(killCount == 3)
		{
			sprite_dan.enabled = true;
			sprite_Shuang1.enabled = false;
			sprite_dan.spriteName = "3s";
		}
		else if(killCount == 5)
		{
			sprite_dan.enabled = true;
			sprite_Shuang1.enabled = false;
			sprite_dan.spriteName = "5s";
		}
		else if(killCount == 8)
		{
			sprite_dan.enabled = true;
			sprite_Shuang1.enabled = false;
			sprite_dan.spriteName = "8s";
		}
		else
		{
			// Other counts change sprites only when divisible by ten, for example 40 shows "4s"
			// then "0s".
			if(killCount % 10 == 0)
			{
				// From 100 up only the background sprite changes.
				if(killCount >=100)
				{
					sprite_dan.enabled = false;
					sprite_Shuang1.enabled = false;
					sprite_Bg.spriteName = "rsyb";
					
				}
				else
				{
					sprite_dan.enabled = false;
					sprite_Shuang1.enabled = true;

					sprite_Shuang1.spriteName = (killCount / 10).ToString() + "s"; 
					sprite_Shuang2.spriteName = "0s";
				}
			}
		}
		
		sprite_dan.MakePixelPerfect();
		sprite_Bg.MakePixelPerfect();
		
		TweenPosition tp = this.GetComponent<TweenPosition>();
		// Needs a TweenPosition on this object.
		EventDelegate.Add(tp.onFinished, delegate()
		                  {
			Destroy(this.gameObject);
		});
	}
	
}
