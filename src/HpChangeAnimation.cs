/*
 * Applies one share of a hit's HP change to a struck unit, then updates the blood bar and, if
 * requested, the combo counter. BeAttack stores the target's FightBeAttackModel, and
 * ShowHpChange(lv, ...) records the level and whether to count combo. ShowHpChange(bool) then
 * reads the split amount for that level from the model and applies it. Extra HP absorbs damage
 * first, HP is clamped at the model's blood value, and god or kind units keep at least 1 HP.
 */
using UnityEngine;

public class HpChangeAnimation : BaseAnimation {

    // add combo
    private int addCombo;
    // change Hp
    private int changeHp;

    public int level;

    private bool isShowCombo;

    private BeAttackAnimation beAttackAnimation;

    private FightBeAttackModel fightBeAttackModel;

    private BeAttackModel beAttackModel;

    public float acitonTime = -1f;

    void Awake(){
        beAttackAnimation = gameObject.GetComponent<BeAttackAnimation>();
        actionAnimation = gameObject.GetComponent<ActionAnimation>();
        NameAndHp = actionAnimation.NameAndHp;
        animator = GetComponent<Animator>();
        MeshRenderer = actionAnimation.MeshRenderer;
    }

    public void BeAttack(FightBeAttackModel fightBeAttackModel)
    {
        this.fightBeAttackModel = fightBeAttackModel;
    }

    public void ShowHpChange(int lv, BeAttackModel beAttackModel, bool isShowCombo)
    {
        this.level = lv;
        this.beAttackModel = beAttackModel;
        this.isShowCombo = isShowCombo;
    }

    void ShowHpChange()
    {
        ShowHpChange(true);
    }

    public void ShowBossSyncHpChange(int changeHp) {
        NameAndHp.ChangeHP(changeHp, false, 0, true);
        Hp -= changeHp;
        SingletonInstance<FightManager>.Instance.UpdateBloodBar();
    }

    public void ShowHpChange(bool isShowEffect = true)
    {
        // Does nothing until BeAttack has supplied a model.
        if (fightBeAttackModel == null)
        {
            return;
        }
        changeHp = fightBeAttackModel.GetSplitHp(level);

        // AttackType 1 keeps the split positive, so subtracting it lowers Hp; any other type
        // negates it, so Hp rises.
        int sign = fightBeAttackModel.battleSkillAttackInfo.AttackType == 1 ? 1 : -1;
        changeHp *= sign;
        if (!fightBeAttackModel.battleSkillAttackInfo.IsDodge)
        {
            NameAndHp.ChangeHP(changeHp, fightBeAttackModel.battleSkillAttackInfo.IsCritical, 0, false);
        }
        
        // The dodge and avoid attributes are shown only when HasNextSplitHp() + 1 reaches
        // totalSplitHp.
        if(fightBeAttackModel.HasNextSplitHp() + 1 >= fightBeAttackModel.totalSplitHp)
        {
            NameAndHp.ChangeAttribute(fightBeAttackModel.battleSkillAttackInfo.IsDodge, fightBeAttackModel.battleSkillAttackInfo.IsAvoidHurt, fightBeAttackModel.battleSkillAttackInfo.IsAvoidMagicAtk, fightBeAttackModel.battleSkillAttackInfo.IsAvoidAtk);
        }
        
        // AttackType 2 bypasses extra HP. With ExtraHp 30 and changeHp 50, the extra HP drops to 0
        // and Hp loses 20, clamped at blood.
        if (ExtraHp > 0 && fightBeAttackModel.battleSkillAttackInfo.AttackType != 2)
        {
            if (ExtraHp >= changeHp)
            {
                ExtraHp -= changeHp;
            }
            else
            {
                changeHp -= (int)ExtraHp;
                if (Hp - changeHp >= fightBeAttackModel.blood)
                {
                    Hp -= changeHp;
                }
                else
                {
                    Hp = fightBeAttackModel.blood;
                }
                ExtraHp = 0;
            }
        }
        else
        {
            if (Hp - changeHp >= fightBeAttackModel.blood)
            {
                Hp -= changeHp;
            }
            else
            {
                Hp = fightBeAttackModel.blood;
            }
        }
        // God or kind units are held at 1 HP instead of dropping to zero or below.
        if (actionAnimation.IsGod() && Hp <= 0)
        {
            Hp = 1;
        }
        else if (actionAnimation.attackAnimation.IsKind() && Hp <= 0)
        {
            Hp = 1;
        }
        
        SingletonInstance<FightManager>.Instance.UpdateBloodBar();

        // fight combo
        if (isShowCombo)
        {
            addCombo = fightBeAttackModel.GetSplitCombo(level);
            SingletonInstance<FightManager>.Instance.AddCombo(addCombo);
        }
    }

    /// <summary>
    /// Delegates using the stored level; returns 0 when no model is set.
    /// </summary>
    public int HasNextSplitHp() {
        if (fightBeAttackModel != null)
        {
            return fightBeAttackModel.HasNextSplitHp(level);
        }
        return 0;
    }
}
