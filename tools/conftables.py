#!/usr/bin/env python3
"""Writes the binary config tables src/StreamingAssets/Android/Conf/<name>.bytes that
ConfigManager.Setup loads (ParseConf), in the layout their Read methods read through BinayUtil:
a little-endian int32 row count at offset 0, then the rows, each field either a little-endian
int32 ("i") or a UTF-8 string in a fixed number of bytes padded with zero bytes ("sN").
Only the rows the jobs need are here; every other table is written with no rows.
Run from anywhere: python3 tools/conftables.py
"""
import os
import struct

# Field layouts, in the order of each XConf.Read (name:type); names follow the Read methods.
LAYOUTS = {
    "FactionCombatRule": "ID:i TitleWords:s64 BtnWords:s64 RuleWords:s3200",
    "name": "BoyName_1:s6 BoyName_2:s6 GrilName_1:s6 GrilName_2:s6 nickName:s12",
    "loadingTips": "id:i tips:s90",
    "item": "ID:i Name:s48 Type:i MaxNum:i IsForSell:i Price:i Quality:i UseLevel:i Icon:i "
            "Desc:s128 UseType:i dropConf:s128 HeroId:i",
    "map": "id:i processType:i mapMode:i syncType:i resId:i lightMapResId:i mapName:s32 "
           "mapMusic:i backToCity:i isAllowTeam:s10",
    "appOpen": "id:i condition:s32 isNotice:i pointType:i parentID:i name:s32 intro:s64 "
               "spriteName:s32 newTag:i teamType:i hotUpdate:i path:s64 moduleName:s32 sortIndex:i",
    "npcOfFirstFight": "ID:i atk:i magicAtk:i def:i magicDef:i blood:i speed:i roundCure:i "
                       "multipue:i buffProbalility:i critical:i critiacalAdd:i bloodCurrent:i",
    "hero": "id:i name:s32 baseStar:i baseQuality:i growth:s32 qualityAdd:s32 bloodGrowth:s32 "
            "atkGrowth:s32 defGrowth:s32 magicAtkGrowth:s32 magicDefGrowth:s32 mingke:s48 chipId:i "
            "actionResId:i intro:s180 silver:i gold:i skillIds:s256 sex:i isOpen:i showQuality:i "
            "introductionSound:i type:i sign:s32 godLike:i searchSign:s12 exAttribute:s60",
    "npc": "ID:i camp:i name:s30 actionId:i skillInfoStr:s35 level:i normalAts:i forceAts:i "
           "banshengxiangAts:i funcType:i fubenId:i battle_level:i sex:i voice:i dialogIdStr:s26 "
           "warningRange:i signStr:s32 godLike:i",
    "fuben": "ID:i Type:i Name:s32 GroupStr:s256 ChapterID:i ChapterName:s32 temp1:i NextFubenID:i "
             "temp2:i NeedPower:i PassTime:i TaskLimit:i LevelLimit:i BattleMapID:i GoldBonus:i "
             "ExpBonus:i HeroExpBonus:i bonus:s256 fristBonus:s256 Intro:s128 targetStr:s128 "
             "BgTexture:s16 Heti:i Xingbie:i BossType:i triggerRewardStr:s64 personProbStr:s128 "
             "rewardTypeStr:s64 qualityStr:s64 bloodPercentStr:s64 specialRewardId:i isInsert:i "
             "fbMinPower:i",
}

# The hero growth strings are parsed as numbers for every row with an id, mingke as "key-value".
HERO = dict(baseStar=1, baseQuality=1, growth="1", qualityAdd="0", bloodGrowth="1", atkGrowth="1",
            defGrowth="1", magicAtkGrowth="1", magicDefGrowth="1", mingke="1-1", isOpen=1,
            showQuality=1, skillIds="1:610013;2:610013;3:610013;4:610013;5:610013")
NPC = dict(camp=0, level=1, battle_level=1)
# Guide battle stats (Global.defaultGuideCopyNpcIDList: 3 allies, 4 monsters).
FIRST_FIGHT = dict(atk=100, magicAtk=100, def_=50, magicDef=50, blood=1000, speed=100,
                   bloodCurrent=1000)

ROWS = {
    "FactionCombatRule": [dict(ID=1, TitleWords="规则", BtnWords="确定", RuleWords="")],
    "name": [dict(BoyName_1="云", BoyName_2="飞", GrilName_1="雪", GrilName_2="儿", nickName="小"),
             dict(BoyName_1="天", BoyName_2="行", GrilName_1="月", GrilName_2="灵", nickName="阿")],
    "loadingTips": [dict(id=1, tips="加载中，请稍候")],
    "item": [dict(ID=1001, Name="金疮药", Type=1, MaxNum=999, IsForSell=1, Price=10, Quality=1,
                  UseLevel=1, Icon=1001, Desc="恢复气血", UseType=0, HeroId=0)],
    # processType 0 is the city flow (MapProcess_0); resId names the map's bundle, kept apart from the
    # level names (100, 10000…) so that the bundle's placeholder does not take the level's components.
    "map": [dict(id=100, processType=0, resId=2000100, lightMapResId=2000100, mapName="主城", backToCity=100,
                 isAllowTeam="true"),
            dict(id=10000, processType=0, resId=2010000, lightMapResId=2010000, mapName="战场", backToCity=100),
            dict(id=20000, processType=0, resId=2020000, lightMapResId=2020000, mapName="活动", backToCity=100),
            dict(id=30000, processType=0, resId=2030000, lightMapResId=2030000, mapName="创建角色", backToCity=100),
            dict(id=40000, processType=0, resId=2040000, lightMapResId=2040000, mapName="招募", backToCity=100)],
    # Ids the code looks up with conditionList[0] (TaskManager, CampPanel, ActorInfoPanel, GangActiveGrid,
    # CampTuiController: AppType.ZHEN_YING = 35); condition "type-value" (1 = level).
    "appOpen": [dict(id=i, condition="1-1", name="功能%d" % i) for i in (16, 24, 25, 30, 35, 37, 38, 39, 40, 89)],
    "hero": [dict(HERO, id=2000, name="少侠", actionResId=2001, sex=1),
             dict(HERO, id=2001, name="女侠", actionResId=2002, sex=2)],
    "npc": [dict(NPC, ID=i, name="侠客", actionId=2001) for i in (341001, 341002, 341003)]
         + [dict(NPC, ID=i, name="山贼", actionId=2002) for i in (340001, 340002, 340003, 340004)],
    "npcOfFirstFight": [dict(FIRST_FIGHT, ID=i) for i in (341001, 341002, 341003, 340001, 340002, 340003, 340004)],
    # The guide battle (Global.defaultGuideMap): the monsters' group "npcId,index|…", fought on map 10000.
    "fuben": [dict(ID=10000, Type=1, Name="新手战斗", GroupStr="340001,1|340002,2|340003,3|340004,4",
                   BattleMapID=10000, LevelLimit=1)],
}

# "grid WIDTH DEPTH NODESIZE ORIGINX ORIGINY ORIGINZ", every cell walkable.
ASTAR_GRID = "grid 200 200 2 -200 0 -200\n"

# Every table ConfigManager.Setup registers with ParseConf.
TABLES = """name fuben hero heroMingke skill skillDes skillProc npc task taskDialog SabcdAward_task equip
item stone seal ys reinforcement equipChongZhu equipStrengthen equipUpgrade xingneng robitRank heroFuben
toysRewards buff heroActionEffect appOpen build gangName map ActiveTotal battleField vip npcBiography
ActiveNews ActiveTime pet dialog loadingTips battleScoreLevel paopao paopaoVoice refining purification
luckyReward chatFloor fubenReward keyValue Activeness SecretBook SecretBookAttribute SecretBookExp
SecretBookOpen SecretBookColor title formationTutorial HappyForestReward TargetLvel MatchingLineUp Stronger
SkillHero ChatPlayerName npcOfFirstFight FactionCombatRule location pieceSplit heroAbility appOpenTips""".split()


def pack_row(layout, row):
    out = b""
    for field in layout.split():
        name, kind = field.split(":")
        value = row.get(name, row.get(name + "_", 0 if kind == "i" else ""))
        if kind == "i":
            out += struct.pack("<i", value)
        else:
            size = int(kind[1:])
            data = value.encode("utf-8")
            if len(data) > size:
                raise ValueError("%s too long for %d bytes" % (name, size))
            out += data + b"\0" * (size - len(data))
    return out


def main():
    root = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "StreamingAssets", "Android", "Conf")
    os.makedirs(root, exist_ok=True)
    for table in TABLES:
        rows = ROWS.get(table, [])
        data = struct.pack("<i", len(rows)) + b"".join(pack_row(LAYOUTS[table], r) for r in rows)
        with open(os.path.join(root, table + ".bytes"), "wb") as f:
            f.write(data)
    # Conf/<resId>.bytes, the A* graph SceneAssetsManager loads for a map (text, read by
    # stubs/Plugins/Pathfinding/AstarData.cs): an open 400x400 grid centred on 0,0.
    for row in ROWS["map"]:
        with open(os.path.join(root, "%d.bytes" % row["resId"]), "w") as f:
            f.write(ASTAR_GRID)


if __name__ == "__main__":
    main()
