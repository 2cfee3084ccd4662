/*
 * Stores a hero id and, when clicked, passes that id to ModuleManager.Show to open the hero skill
 * info panel.
 */
using UnityEngine;

public class HeroSkillView : MonoBehaviour 
{
    int heroId;
    public int HeroId
    {
        get
        {
            return heroId;
        }
        set
        {
            heroId = value;
        }
    }

    void OnClick()
    {
        ModuleManager.Show(ModuleEnum.UI_HERO_SKILL_INFO_PANEL, heroId, false, false, true);
    }
}
