/*
 * Shows one hero's 3D avatar inside a box marked by two child anchors. SetHeroID builds the
 * anchors, looks up the hero's config and asks Avatar.GetAvatar for a model, passing GetNewAvatar
 * as the callback. The callback drops results that are duplicates or out of date and then sets up
 * the one it keeps. Update keeps the animator in fight_idle every frame.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class CampTui3DRole : MonoBehaviour
{
    private Transform leftTop;
    private Transform rightBottom;

    private Avatar avatar;
    private int dir;
    private int heroID;
    private Animator animator;
    void Start()
    {

    }

    public void SetHeroID(int id,int dir)
    {
        this.dir = dir;
        // The anchors sit at local (-174,0) and (175,-220), which makes a box 349 wide and 220
        // tall.
        leftTop = new GameObject().transform;
        leftTop.name = "leftTop";
        leftTop.SetParent(transform,false);
        leftTop.transform.localPosition = new Vector3(-174f, 0f, 0f);
        rightBottom = new GameObject().transform;
        rightBottom.name = "rightBottom";
        rightBottom.SetParent(transform,false);
        rightBottom.transform.localPosition = new Vector3(175f, -220f, 0f);
        heroID = id;
        Debug.Log("易容ID:" + id);
        HeroConf heroconf=SingletonInstance<ConfigManager>.Instance.heroConfMap[id];
        Avatar.GetAvatar(heroconf.actionResId, leftTop, rightBottom, GetNewAvatar, transform, dir, false, false, 5f, 0, true);
    }

    private void GetNewAvatar(Avatar instance)
    {
        // If the current avatar already belongs to this hero, the new instance is discarded.
        // Otherwise the old one is removed along with its effects.
        if (avatar)
        {
            if (avatar.HeroID == heroID)
            {
                Destroy(instance.gameObject);
                return;
            }
			
			avatar.GetComponent<AvatarAction>().DestroyEffect();
            Destroy(avatar.gameObject);
        }
        // Drops an instance whose resource no longer matches the current hero's config, as happens
        // when SetHeroID changed the hero before a load finished.
        if(instance.ResID!=SingletonInstance<ConfigManager>.Instance.heroConfMap[heroID].actionResId)
        {
            Destroy(instance.gameObject);
            return;
        }
        avatar = instance;
        avatar.Depth = 8;
        avatar.HeroID = heroID;
        avatar.transform.localPosition = new Vector3(0, -75f, 0);
        avatar.gameObject.AddComponent<AvatarAction>();
        // Caches the animator that Update drives.
        animator = avatar.Model.gameObject.GetComponent<Animator>();
        avatar.GetComponent<AvatarAction>().stopCheckFightIdle = true;
    }

	
	
	
    public void Update() 
    {
        if (avatar!=null)
        {
            if (avatar.Model == null)
                return;
            // Switches state only when the base layer is not already in fight_idle, which avoids
            // resetting the parameters every frame.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer." +ActionEnumType.fight_idle))
            {
                animator.SetInteger(Animator.StringToHash("actionType"), ActionEnumType.fight_idle);
                animator.SetBool("isAtomic", true);
            }
        }
        
    }
}
