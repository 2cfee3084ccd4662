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
    "title": "id:i name:s32 type:i quality:i showType:i creatType:i iconId:i conditionStr:s128 limitStr:s128",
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
    "skill": "ID:i Name:s32 Type:i DamageType:i AttackType:i AttackArgs:s32 skillExtraArgs:s32 IsCanHunluan:i "
             "BuffStr:s32 SelfBuffStr:s32 CostChakra:i CostCombo:i NormalCD:i PreviousCD:i CastCnt:i "
             "skillTargetType:i TargetTeam:i TargetNum:i ComboCount:i SpeedRating:i PursueType:i "
             "skillTransferCondition:i resetSkillId:i postConditionSkillId:i OutputPursueType:i PursuePrecent:i "
             "SkillProcId:i IconId:i Critical:i Hit:i IsCanInterrupt:i upStarType:i",
    "skillProc": "id:i sex:i attackActionId:i attackActionParam:i actionPlayLoopType:i actionPlayType:i actionPathType:i "
                 "pathParamValue:s8 actionPathEaseType:i actionPathPointParam:s4 actionTargetPathParam:s16 speedValue:s8 "
                 "actionEventCount:i attackEffect:i effectValue:s8 skillEffect:s16 skillEffectType:s8 "
                 "skillEffectTriggerDelay:s8 skillEffectPlayDelay:s8 skillEffectPt:s32 skillEffectPt2:s32 "
                 "skillEffectPathParam:s30 skillEffectPathParam2:s60 skillEffectPathParam3:s32 beAttackAction:s32 "
                 "beAttackActionType:s32 beAttackActionType2:s32 shakeParam:s40 beAttackEffect:s32 beattackEffectParam:s32 "
                 "beattackFlyParam:s32 beattackFlyParam2:s16 beattackBackParam:s32 beattackBackParam2:s16 "
                 "beAttackBackAction:s16 gapValue:s32 moreTargetParam:s16 isTriggerNoWait:i cameraPath:s40 cameraEffect:s8 "
                 "attackSkillType:i pursueType:i zhuijiPreFlag:i hetiId:s32 skillNameSound:i copyAppearEffect:i",
    "taskDialog": "taskID:i taskName:s21 launchDialog:s900 submitDialog:s1100 OperaBeginDialog:s900 OperaEndDialog:s900",
    "fuben": "ID:i Type:i Name:s32 GroupStr:s256 ChapterID:i ChapterName:s32 temp1:i NextFubenID:i "
             "temp2:i NeedPower:i PassTime:i TaskLimit:i LevelLimit:i BattleMapID:i GoldBonus:i "
             "ExpBonus:i HeroExpBonus:i bonus:s256 fristBonus:s256 Intro:s128 targetStr:s128 "
             "BgTexture:s16 Heti:i Xingbie:i BossType:i triggerRewardStr:s64 personProbStr:s128 "
             "rewardTypeStr:s64 qualityStr:s64 bloodPercentStr:s64 specialRewardId:i isInsert:i "
             "fbMinPower:i",
    "heroFuben": "id:i fubenId:i isShowReward:i fightPoint:i",
    "gangName": "firstName:s32 secondName:s32",
    "location": "id:i area1:s16 area2:s16 area3:s32 longitude:s16 latitude:s16 isDefault:i",
    "paopao": "type:i text:s150 tips:s150 sysCallTxt:s630 otherCallTxt:s630 myCallTxt:s630",
    "SecretBookOpen": "secretBookType:i secretBookTypeName:s32 openLevel:i",
    "SkillHero": "skillId:i idString:s32 resultString:s32",
    "battleScoreLevel": "level:i score_range:i color:s16 levelDesc:s16",
    "reinforcement": "ID:i attrs:s32 heros:s32 skills:s48",
    "Stronger": "index:i type:i name:s64 icon:i tips:s300 intr:s128",
    "task": "taskID:i taskName:s64 taskType:i lastTaskID:i nextTaskID:i limitLevel:i stepType:i stepParameter:s16 "
            "rewardItem:s100 iconID:i taskDesition:s64 taskDescripe:s90 taskGrade:s16 getNPCid:i setNPCid:i loopId:i",
    "ActiveTotal": "act_id:i name:s32 funOpen:i icon:i act_type:i constraint:s32 constraintDesc:s64 open_way:s32 "
                   "open_time:s120 timedesc:s64 num:i rewards:s48 rewardIntr:s120 activeness:i introduce:s150",
    "Activeness": "index:i level:i liveness1:i reward1:s32 icon1:i liveness2:i reward2:s32 icon2:i "
                  "liveness3:i reward3:s32 icon3:i liveness4:i reward4:s32 icon4:i",
}

# The hero growth strings are parsed as numbers for every row with an id, mingke as "slot-attribute" for
# the four engraving slots (HeroEngravePanel: attributes 7-10, HeroMingkeConf); the skills at each star
# "star:id-id", a normal attack and the combined skill (a fight built from the table, as the line-up tutorial's,
# attacks with the first).
HERO = dict(baseStar=1, baseQuality=1, growth="1", qualityAdd="0", bloodGrowth="1", atkGrowth="1",
            defGrowth="1", magicAtkGrowth="1", magicDefGrowth="1", mingke="1-7;2-8;3-9;4-10", isOpen=1,
            showQuality=1, skillIds=";".join("%d:600001-610013" % s for s in range(1, 6)))
NPC = dict(camp=0, level=1, battle_level=1)
# A plain damage skill (AttackType 1, 100% of physical attack: AttackArgs "physical|magic" percent) on one
# target of the other team (AISkillTarget: 2001 the facing hero of the team TargetTeam names, 2 = ENEMY_TEAM;
# 1 = MY_TEAM would hit the caster's own side); the "|"-lists parse as ints.
SKILL = dict(DamageType=1, AttackType=1, AttackArgs="100|0", skillExtraArgs="0", BuffStr="0", SelfBuffStr="0",
             CastCnt=1, skillTargetType=2001, TargetTeam=2, TargetNum=1)
# One attack event that plays hit reaction 1 once on the target (a stage must hit at least once).
PROC = dict(actionEventCount=1, beAttackAction="1", beAttackActionType="1")
# Guide battle stats (Global.defaultGuideCopyNpcIDList: 3 allies, 4 monsters).
FIRST_FIGHT = dict(atk=100, magicAtk=100, def_=50, magicDef=50, blood=1000, speed=100,
                   bloodCurrent=1000)

ROWS = {
    # The new guild battle's rules: one line a piece, "/" (Split.SPLIT_7) between them.
    "FactionCombatRule": [dict(ID=1, TitleWords="规则", BtnWords="确定",
                               RuleWords="1.准备日：掌门和长老布置正殿防守，门人在己方偏殿备战/2.战斗日：进攻对方的正殿和偏殿，击败全部防守者即占领该殿"
                                         "/3.占领一殿获得该殿积分，战斗日结束时积分高的门派获胜/4.赛季结束时按赛季积分排名发放奖励")],
    "name": [dict(BoyName_1="云", BoyName_2="飞", GrilName_1="雪", GrilName_2="儿", nickName="小"),
             dict(BoyName_1="天", BoyName_2="行", GrilName_1="月", GrilName_2="灵", nickName="阿")],
    "loadingTips": [dict(id=1, tips="加载中，请稍候")],
    # Titles: text titles, two of the ranking tab (creatType 1), one of the activity tab.
    "title": [dict(id=1, name="天下第一", quality=3, showType=1, creatType=1, conditionStr="排行榜第一", limitStr="无"),
              dict(id=2, name="武林新秀", quality=1, showType=1, creatType=1, conditionStr="等级达到10", limitStr="无"),
              dict(id=3, name="侠义之士", quality=2, showType=1, creatType=2, conditionStr="完成活动", limitStr="无")],
    # dropConf: where an item drops (ItemDropTips), "type[:value;value]|…": 2 a stage, 4 the mall.
    "item": [dict(ID=1001, Name="金疮药", Type=1, MaxNum=999, IsForSell=1, Price=10, Quality=1,
                  UseLevel=1, Icon=1001, Desc="恢复气血", UseType=0, HeroId=0, dropConf="2:20101|4")],
    # processType 0 is the city flow (MapProcess_0); resId names the map's bundle, kept apart from the
    # level names (100, 10000…) so that the bundle's placeholder does not take the level's components.
    "map": [dict(id=100, processType=0, resId=2000100, lightMapResId=2000100, mapName="主城", mapMusic=101002, backToCity=100,
                 isAllowTeam="true"),
            dict(id=10000, processType=0, resId=2010000, lightMapResId=2010000, mapName="战场", backToCity=100),
            dict(id=20000, processType=0, resId=2020000, lightMapResId=2020000, mapName="活动", mapMusic=101002, backToCity=100),
            dict(id=30000, processType=0, resId=2030000, lightMapResId=2030000, mapName="创建角色", backToCity=100),
            dict(id=40000, processType=0, resId=2040000, lightMapResId=2040000, mapName="招募", backToCity=100),
            # a boss dungeon (flow 6, MapProcess_6) on the city's bundle
            dict(id=106, processType=6, resId=2000100, lightMapResId=2000100, mapName="副本", mapMusic=101002, backToCity=100)],
    # Ids the code looks up with conditionList[0] (TaskManager, CampPanel, ActorInfoPanel, GangActiveGrid,
    # CampTuiController: AppType.ZHEN_YING = 35); condition "type-value" (1 = level).
    "appOpen": [dict(id=i, condition="1-1", name="功能%d" % i) for i in (16, 24, 25, 30, 35, 37, 39, 40, 89)]
    # The event hub's tabs: children of ACTIVITIES (88), ordered by sortIndex.
             + [dict(id=65, condition="1-1", parentID=88, name="消费排行", sortIndex=2),
                dict(id=80, condition="1-1", parentID=88, name="消费返利", sortIndex=1)],
    "hero": [dict(HERO, id=2000, name="少侠", actionResId=2001, sex=1, type=1),
             dict(HERO, id=2001, name="女侠", actionResId=2002, sex=2, type=1)],
    "npc": [dict(NPC, ID=i, name="侠客", actionId=2001, skillInfoStr="600001") for i in (341001, 341002, 341003)]
         + [dict(NPC, ID=i, name="山贼", actionId=2002, skillInfoStr="600001") for i in (340001, 340002, 340003, 340004)],
    # 600001 the guide NPCs' normal attack (Type 1, one combo point a hit), 610013 the guide hero's combined
    # skill (Global.defaultGuideHeroHetiSkill: the assistant skill, Type 5, cast for 3 combo points), which
    # strikes all four bandits (2007: a number of random heroes of the other team, TargetTeam 2) at 100x attack.
    "skill": [dict(SKILL, ID=600001, Name="普通攻击", Type=1, SkillProcId=600001, ComboCount=1),
              dict(SKILL, ID=610013, Name="合体技", Type=5, SkillProcId=610013, CostCombo=3, AttackArgs="10000|0",
                   skillTargetType=2007, TargetTeam=2, TargetNum=4)],
    # Each skill's presentation: one stage (id = SkillProcId, level digit 0, stage digit 1) for the NPCs' sex 0.
    # The normal attack's stage again for the heroes' sex 1 (hero 2000 in a line-up) and sex 2 (the heroines
    # 2001, 3003, 3004, and a server fight's hero of sex 2).
    "skillProc": [dict(PROC, id=60000101), dict(PROC, id=61001301, cameraPath="6100131"), dict(PROC, id=60000101, sex=1),
                  dict(PROC, id=60000101, sex=2)],
    "npcOfFirstFight": [dict(FIRST_FIGHT, ID=i) for i in (341001, 341002, 341003, 340001, 340002, 340003, 340004)],
    # The guide battle's story lines (TaskManager.ShowGuideDialogue: 10000 begin/end in FightManager, 19997
    # after the combined skill, 19998 first pursuit, 19999 GuideDialogPanel): none, so the fight goes on at once.
    "taskDialog": [dict(taskID=i, taskName="新手战斗") for i in (10000, 19997, 19998, 19999)],
    # The guide battle (Global.defaultGuideMap): the monsters' group "npcId,index|…", fought on map 10000.
    "fuben": [dict(ID=10000, Type=1, Name="新手战斗", GroupStr="340001,1|340002,2|340003,3|340004,4",
                   targetStr="340004", BattleMapID=10000, LevelLimit=1),
              # The hero dungeon's stage fight (HeroFubenItemGrid reads it for each stage shown).
              dict(ID=30001, Type=3, Name="英雄副本", GroupStr="340001,1|340002,2|340003,3|340004,4",
                   ChapterID=301, targetStr="340004", BattleMapID=10000, LevelLimit=1)],
    # The hero dungeon's ladder (HeroFubenPanel): ten stages, a reward shown every fifth.
    "heroFuben": [dict(id=i, fubenId=30001, isShowReward=int(i % 5 == 0)) for i in range(1, 11)],
    # The guild create screen's random name: first word + second word.
    "gangName": [dict(firstName="青城", secondName="派")],
    # A sender's place shown on an open bubble (GetLocationConf falls back to the first row).
    "location": [dict(id=9999, area1="网络", area2="郑州", area3="郑州电信", longitude="113.75", latitude="34.56", isDefault=1)],
    # Bubbles by ActiveType: 1 challenge, 3 gold; the quick replies split on "|".
    "paopao": [dict(type=1, text="挑战泡泡", tips="有人向你挑战", sysCallTxt="来吧", otherCallTxt="来吧|改天",
                    myCallTxt="来吧"),
               dict(type=3, text="财神泡泡", tips="财神到", sysCallTxt="恭喜发财", otherCallTxt="恭喜发财|谢谢",
                    myCallTxt="恭喜发财")],
    # The heroes' skills as the handbook reads them (heroes using each skill; states it causes: none).
    "SkillHero": [dict(skillId=600001, idString=""), dict(skillId=610013, idString="2000,2001")],
    # The secret books' ten slots (SecretBookUnderstand: serials 100..109), open from level 1 on.
    "SecretBookOpen": [dict(secretBookType=i, secretBookTypeName="秘籍%d" % i, openLevel=1) for i in range(100, 110)],
    # The camp home's merit levels (CampPanel.showBattleScore): level 1 from 0, level 2 from 1000.
    "battleScoreLevel": [dict(level=1, score_range=0, levelDesc="士兵"), dict(level=2, score_range=1000, levelDesc="校尉")],
    # A combo skill of the two guide heroes: attributes 7 and 8, skill 610013 up to quality 25.
    "reinforcement": [dict(ID=1, attrs="7;8", heros="2000;2001", skills="25-610013")],
    # Get-stronger rows: two of the equipment tab (type 1), one of the hero tab (type 2), one of the training tab
    # (type 3); the index picks the screen its jump opens (changeStrongItem.onClickGoBtn: 101 strengthen, 103 gems,
    # 202 hero level-up, 301 guild skills).
    "Stronger": [dict(index=101, type=1, name="强化装备", tips="装备越强越好", intr="可强化$次"),
                 dict(index=103, type=1, name="镶嵌宝石", tips="宝石越多越好", intr="可镶嵌$颗"),
                 dict(index=202, type=2, name="侠客升级", tips="侠客越强越好", intr="可升级$次"),
                 dict(index=301, type=3, name="门派技能", tips="门派技能越高越强", intr="可学习$次")],
    # Tasks: the first main task, and an achievement (sub task) to reach level 10; taskGrade "0" = no graded rewards.
    "task": [dict(taskID=1001, taskName="初入江湖", taskType=1, nextTaskID=1002, limitLevel=1, stepType=7, stepParameter="1",
                  rewardItem="1001:1", iconID=1, taskDesition="主线", taskGrade="0"),
             dict(taskID=2001, taskName="小有所成", taskType=2, limitLevel=1, stepType=7, stepParameter="10",
                  rewardItem="1001:5", iconID=1, taskDesition="等级达到10级", taskGrade="0")],
    # The activity calendar: one all-day activity of the first tab (act_type 1), open from level 0.
    "ActiveTotal": [dict(act_id=101, name="江湖历练", funOpen=0, icon=1, act_type=1, constraint="1-0", open_way="2",
                         open_time="0", timedesc="全天", num=5, rewardIntr="经验", activeness=10)],
    # Activeness rewards of liveness_index 1: four milestones, "itemId-count".
    "Activeness": [dict(index=1, level=1, liveness1=20, reward1="1001-1", liveness2=40, reward2="1001-2",
                        liveness3=60, reward3="1001-3", liveness4=100, reward4="1001-4")],
}

# Rows and layouts of each part, added to the tables above (ROWS.setdefault(table, []).extend([...]),
# LAYOUTS[table] = "...").

# ---- battles and dungeon stages ----
# Story chapter 1 (Type 1) and elite chapter 101 (Type 2), each stage against the bandits on battle map 10000;
# bonus "itemId:count|…" lists the drops shown, PassTime the daily tries, LevelLimit the level to enter; an elite stage's
# first pass gives a hero's shards, fristBonus "itemId-count" (the first-pass screen shows the first).
STAGE = dict(GroupStr="340001,1|340002,2|340003,3|340004,4", targetStr="340004", BattleMapID=10000, LevelLimit=1,
             PassTime=5, GoldBonus=100, ExpBonus=50, HeroExpBonus=50, bonus="1001:1")
ROWS.setdefault("fuben", []).extend([
    dict(STAGE, ID=10101, Type=1, Name="山道初战", ChapterID=1, ChapterName="初入江湖", NextFubenID=10102),
    dict(STAGE, ID=10102, Type=1, Name="山寨夜袭", ChapterID=1, ChapterName="初入江湖", NextFubenID=10103),
    dict(STAGE, ID=10103, Type=1, Name="寨主之战", ChapterID=1, ChapterName="初入江湖", LevelLimit=10),
    dict(STAGE, ID=10104, Type=1, Name="山寨后山", ChapterID=1, ChapterName="初入江湖", BossType=1),
    dict(STAGE, ID=20101, Type=2, Name="精英山道", ChapterID=101, ChapterName="精英初章", NextFubenID=20102, PassTime=3,
         fristBonus="51001-5"),
    dict(STAGE, ID=20102, Type=2, Name="精英山寨", ChapterID=101, ChapterName="精英初章", PassTime=3, fristBonus="51002-5"),
])
# A chapter's star boxes: "stars:itemId-count" a box, "|" between boxes.
LAYOUTS["fubenReward"] = "id:i rewardInfo:s100"
ROWS.setdefault("fubenReward", []).extend([dict(id=1, rewardInfo="3:1001-2|6:1001-5|9:1001-9"),
                                           dict(id=101, rewardInfo="3:1001-3|6:1001-6")])
# The fight screen's auto fight (54) and speed (55) buttons: locked until these levels.
ROWS.setdefault("appOpen", []).extend([dict(id=54, condition="1-5", name="自动战斗"), dict(id=55, condition="1-8", name="战斗加速")])


# ---- the world: maps, NPCs, buildings, camp content ----
LAYOUTS["build"] = "id:i name:s32 resId:i type:i interactiveDis:i des:s128 interactiveTime:i continueTime:i index:i"
LAYOUTS["battleField"] = ("name:s32 grade:i belowLevel:i upLevel:i reward:s64 draw_reward:s64 winReward:s64 mapID:i "
                          "rewardFirst:s64 rewardSecond:s64 rewardThird:s64")
# Maps on the city's bundle, each with the city's music: the camp homes (ConfigManager.GetCampMap: processType =
# camp; camp 1 home 137, camp 2 home 136, SceneManager.IsInSelfCampMap), the camp war's battlefield (flow 4, 500 as
# SceneManager's campWarMapId, for every battleField level bracket), the guild battle's map (flow 7, 501 as
# MapIDEnum.menPaiZhan, which FactionBattleManager loads), the world boss (flow 8) and the eastern invasion (flow 9);
# the escort run (flow 5) on its own road bundle (MapProcess_5 measures the road by its MeshCollider's mesh).
WORLD_MAP = dict(resId=2000100, lightMapResId=2000100, mapMusic=101002, backToCity=100)
ROWS.setdefault("map", []).extend([
    dict(WORLD_MAP, id=136, processType=2, mapName="武林盟"),
    dict(WORLD_MAP, id=137, processType=1, mapName="恶人谷"),
    # The world map's other entries (WorldMapPanel's list, MapIDEnum's names): two field maps and the camp PK map
    # (processType 3, TaskPanel's camp map).
    dict(WORLD_MAP, id=130, processType=0, mapName="南海"),
    dict(WORLD_MAP, id=133, processType=0, mapName="龟兹"),
    dict(WORLD_MAP, id=138, processType=3, mapName="苍龙岭"),
    dict(WORLD_MAP, id=500, processType=4, mapName="阵营战场"),
    dict(WORLD_MAP, id=501, processType=7, mapName="门派战"),
    dict(WORLD_MAP, id=502, processType=8, mapName="世界BOSS"),
    dict(WORLD_MAP, id=503, processType=9, mapName="东瀛入侵"),
    dict(WORLD_MAP, id=504, processType=5, mapName="押镖", resId=2000504, lightMapResId=2000504)])
# NPCs of the city (task NPC, the wanted-poster and team-hunt NPCs, the trial NPC, the wanted criminal), of the camp
# homes (camp leaders 303002/304002 as CampPanel seeks them; camp 1's chase and reward boards, banquet host, two NPCs
# of the other camp to challenge) and of the event maps (world boss; eastern invasion boss and
# elite, whose models load as "Battle" + actionId). funcType: NpcFuncType's values.
WORLD_NPC = dict(NPC, actionId=2001, skillInfoStr="600001")
ROWS.setdefault("npc", []).extend([
    dict(WORLD_NPC, ID=300001, name="老村长", funcType=2),
    dict(WORLD_NPC, ID=305001, name="捕头", funcType=25),
    dict(WORLD_NPC, ID=305002, name="试炼官", funcType=17),
    dict(WORLD_NPC, ID=305003, name="讨伐使", funcType=18),
    dict(WORLD_NPC, ID=380001, name="江洋大盗", funcType=10, fubenId=91002, actionId=2002),
    dict(WORLD_NPC, ID=303002, name="谷主", camp=1, funcType=9),
    dict(WORLD_NPC, ID=304002, name="盟主", camp=2, funcType=9),
    dict(WORLD_NPC, ID=303003, name="追杀榜", camp=1, funcType=13),
    dict(WORLD_NPC, ID=303004, name="悬赏榜", camp=1, funcType=15),
    dict(WORLD_NPC, ID=303005, name="宴席总管", camp=1, funcType=16),
    dict(WORLD_NPC, ID=304006, name="武林盟卫士", camp=2, funcType=6, actionId=2002, fubenId=36001),
    dict(WORLD_NPC, ID=304007, name="武林盟护法", camp=2, funcType=6, actionId=2002, fubenId=36002),
    dict(WORLD_NPC, ID=308001, name="世界BOSS", funcType=29),
    dict(WORLD_NPC, ID=307001, name="东瀛首领", funcType=22),
    dict(WORLD_NPC, ID=307002, name="东瀛精英", funcType=21)])
# The criminal's fight (Npc.setCurrentLevelFuben puts the level band in its id's third digit: 0 below level 20), not the
# guide battle's stage (10000), whose fight takes the guide's own team.
ROWS.setdefault("fuben", []).extend([dict(STAGE, ID=91002, Name="江洋大盗", ChapterID=9102)])
# The other camp's NPCs' fights (one stage each, a chapter of their own; CampManager puts the server's figures on the
# NPC's own row, the third digit of the id taking the level bracket).
ROWS.setdefault("fuben", []).extend([dict(ID=i, Name="阵营挑战", GroupStr="340001,1", ChapterID=360, targetStr="340001",
                                          BattleMapID=10000, LevelLimit=1) for i in (36001, 36002)])
# The camp creep: an NPC of camp 3 (Npc.BattleStart challenges it as a creep, stReqChallengeCreep_CS, whatever the
# player's camp), a monster (funcType 6) on both camp homes (Xml/MapConfig.xml 136 and 137, away from the other NPCs, as
# Npc.InitAI lets camp 3 roam); the server's answer starts its stage as it stands (battle_level 0): one bandit.
ROWS.setdefault("npc", []).append(dict(WORLD_NPC, ID=930001, name="山林猛虎", camp=3, funcType=6, actionId=2002,
                                       fubenId=93001, battle_level=0))
ROWS.setdefault("fuben", []).append(dict(ID=93001, Name="阵营野怪", GroupStr="340001,1", ChapterID=930, targetStr="340001",
                                         BattleMapID=10000, LevelLimit=1))
# The money tree on the city (type 6, the server opens index 0 of map 100) and camp 1's banquet table (type 7).
ROWS.setdefault("build", []).extend([
    dict(id=10010001, name="摇钱树", resId=600001, type=6, interactiveDis=5, index=0),
    dict(id=13710001, name="宴席", resId=600002, type=7, interactiveDis=5)])
# The camp war's battlefield 500 (Xml/MapConfig.xml): its banner 50000001, which stays, and the two camps' gates,
# which CampWarManager.HideBuild takes away when the war starts.
ROWS.setdefault("build", []).extend([
    dict(id=50000001, name="阵营战旗", resId=600003),
    dict(id=50000002, name="恶人谷栅门", resId=600004),
    dict(id=50000003, name="武林盟栅门", resId=600004)])
# The leader hunt's reward (LeaderHuntPanel shows item 800000's icon).
ROWS.setdefault("item", []).extend([dict(ID=800000, Name="首领令", Type=1, MaxNum=1, Quality=4, UseLevel=1, Icon=800000,
                                         Desc="阵营首领的信物")])
# The camp war's level brackets (CampWarManager.getCanEnterMap): the battlefield and its rewards "item:count/…".
ROWS.setdefault("battleField", []).extend([
    dict(name="初级战场", grade=1, belowLevel=1, upLevel=29, reward="1001:10", draw_reward="1001:20",
         winReward="1001:50", mapID=500),
    dict(name="高级战场", grade=2, belowLevel=30, upLevel=100, reward="1001:20", draw_reward="1001:40",
         winReward="1001:100", mapID=500)])
# The calendar's world boss (119) and eastern invasion (120) (ActiveItem: enter requests), of the activity tab; and
# the wanted posters (104: the wanted-poster NPC's dialogue shows its rewards "itemId-count;…").
ROWS.setdefault("ActiveTotal", []).extend([
    dict(act_id=104, name="通缉令", funOpen=42, icon=1, act_type=1, constraint="1-0", open_way="1", open_time="0",
         timedesc="全天", num=5, rewards="1001-2", rewardIntr="金疮药", activeness=10),
    dict(act_id=119, name="世界BOSS", funOpen=0, icon=1, act_type=1, constraint="1-0", open_way="2", open_time="0",
         timedesc="全天", num=1, rewardIntr="铜币", activeness=10),
    dict(act_id=120, name="东瀛入侵", funOpen=0, icon=1, act_type=1, constraint="1-0", open_way="2", open_time="0",
         timedesc="全天", num=1, rewardIntr="铜币", activeness=10)])
# The wanted-poster NPC's feature (AppType.TJ_TASK: its refusal names the level it opens at).
# The team screen's activities (teamType n is bit n-1 of a team's team_type; the list's tabs after "all" follow the
# table's order and create a team with bits 0, 1, …, so the rows go in teamType order): 1 the team dungeon
# (TeamFubenCreatePanel's TEATE_TYPE_Specail), 2 the wanted posters (TeamManager's ReqCreateTeam(2)).
ROWS.setdefault("appOpen", []).extend([dict(id=57, condition="1-1", name="组队副本", teamType=1),
                                       dict(id=42, condition="1-10", name="通缉令", teamType=2)])
# A main task of talking to the city's old village head (taken from him, handed in to him), and its lines
# (NpcLogPanel: "speaker npc|show|text", "#" between lines, "$" the role's name).
ROWS.setdefault("task", []).extend([
    dict(taskID=1901, taskName="拜见村长", taskType=1, limitLevel=1, stepType=1, stepParameter="0", rewardItem="1001:2",
         iconID=1, taskDesition="主线", taskDescripe="去见老村长", taskGrade="0", getNPCid=300001, setNPCid=300001)])
ROWS.setdefault("taskDialog", []).extend([
    dict(taskID=1901, taskName="拜见村长", launchDialog="300001|1|$，你来了。#300001|1|江湖险恶，先去城里走走吧。",
         submitDialog="300001|1|不错，$，这是给你的。")])
# The boss dungeon (map 106, flow 6): its monster stands for story stage 10104 (FubenEnterPanel walks to the
# monster of an NPC row naming the stage as fubenId, on the map Xml/MapConfig.xml puts it on), and the revive pill
# the death panel counts (BattleDieRebornPanel). The stage is fought and finished (6202, 6204) at its boss, a world-boss
# monster (NpcFuncType.worldBossMonster, 20); the monster before him is fought as a wild one (PKType.PVEN), a fight of
# its own (one NPC to a fight: ConfigManager.ParseNpcConf).
ROWS.setdefault("npc", []).extend([dict(WORLD_NPC, ID=342001, name="山寨头目", funcType=6, fubenId=91001, actionId=2002),
                                   dict(WORLD_NPC, ID=910001, name="山寨寨主", funcType=20, fubenId=10104, actionId=2002)])
ROWS.setdefault("fuben", []).extend([dict(STAGE, ID=91001, Name="山寨头目", ChapterID=9101)])
ROWS.setdefault("item", []).extend([dict(ID=102001, Name="复活药", Type=1, MaxNum=999, Quality=2, UseLevel=1, Icon=102001,
                                         Desc="副本中死亡后原地复活")])
# Its trap box: a building of type 4 (BuildType.baoXiang) placed on map 106 (Xml/MapConfig.xml), opened with
# stReqOpenTrapBox_CS; the stage is a boss stage (BossType 1 above), whose finish asks for the boxes' reward
# (stReqTrapBoxReward_CS) before 6204. The code fixes no build id; the model is bundle 920001.
ROWS.setdefault("build", []).extend([dict(id=920001, name="宝箱", resId=920001, type=4, interactiveDis=3)])



# ---- heroes ----
# Four heroes beside the two actors: each with its chip (Conf/item Type 2001, the
# hero piece) and a silver and a gold recruit price, so that each draw's hero preview has its four
# (RecruitScene.SHOW_MAX); they use the actors' action bundles (2001 boy, 2002 girl).
# Growth strings: a stat's aptitude at a quality (HeroShengjiePage.GetQualityValue) rises with the quality.
GROWTH = dict(growth="0.5", qualityAdd="1", bloodGrowth="10", atkGrowth="2", defGrowth="1", magicAtkGrowth="2",
              magicDefGrowth="1")
ROWS.setdefault("hero", []).extend([dict(HERO, **GROWTH, **h) for h in (
    dict(id=3001, name="萧远", actionResId=2001, sex=1, type=1, chipId=51001, silver=1, gold=1, intro="江湖刀客"),
    dict(id=3002, name="林岳", actionResId=2001, sex=1, type=2, chipId=51002, silver=2, gold=2, intro="少林俗家"),
    dict(id=3003, name="苏晴", actionResId=2002, sex=2, type=3, chipId=51003, silver=3, gold=3, intro="药王传人"),
    dict(id=3004, name="叶青", actionResId=2002, sex=2, type=1, chipId=51004, silver=4, gold=4, intro="峨眉剑客"))])
ROWS.setdefault("item", []).extend(
    [dict(ID=51000 + i, Name=n + "碎片", Type=2001, MaxNum=999, Quality=2, UseLevel=1, Icon=icon, Desc="侠客碎片",
          HeroId=3000 + i) for i, n, icon in ((1, "萧远", 2001), (2, "林岳", 2001), (3, "苏晴", 2002), (4, "叶青", 2002))]
    # The level-up page's experience items (HeroShengjiPage.FOOD_LIST) and the advance material.
    + [dict(ID=110000 + i, Name=n, Type=6001, MaxNum=999, Quality=i, UseLevel=1, Icon=110000 + i, Desc="增加侠客经验")
       for i, n in ((1, "小经验丹"), (2, "中经验丹"), (3, "大经验丹"), (4, "特经验丹"))]
    + [dict(ID=140001, Name="升阶石", Type=6002, MaxNum=999, Quality=2, UseLevel=1, Icon=140001, Desc="侠客升阶材料")]
    # The recruit tokens (Xml/choujiang.xml duihuan: a coin draw's and a diamond draw's).
    + [dict(ID=130001, Name="银令", Type=6003, MaxNum=999, Quality=2, UseLevel=1, Icon=130001, Desc="铜币招募令"),
       dict(ID=130002, Name="金令", Type=6003, MaxNum=999, Quality=4, UseLevel=1, Icon=130002, Desc="元宝招募令")])
# What a hero's model plays when tapped (AvatarAction, HeroAvatarAction): actions, and an effect each (0: none).
LAYOUTS["heroActionEffect"] = "heroId:i actionStr:s128 effectStr:s128"
ROWS.setdefault("heroActionEffect", []).extend(
    [dict(heroId=i, actionStr="103;104", effectStr="0;0") for i in (2000, 2001, 3001, 3002, 3003, 3004)])
# A pursuit skill (PursueType 1, "追击天"; the normal attack's presentation) that a hero may have learnt,
# so that the line-up's pursuit filter (FormationXiakePage.UpdateXiakeList) has a hero to show.
ROWS.setdefault("skill", []).append(dict(SKILL, ID=630001, Name="天罡掌", Type=1, SkillProcId=600001, ComboCount=1,
                                         PursueType=1))
# The leader's own skills (Xml/userskill: row 1 normal attacks, row 2 uniques, rows 3-5 passives), one per
# slot beside the normal attack 600001; they play the normal attack's presentation.
ROWS.setdefault("skill", []).extend(
    [dict(SKILL, ID=i, Name=n, Type=t, SkillProcId=600001, ComboCount=1) for i, n, t in (
        (600002, "连环掌", 1), (600003, "旋风腿", 1), (620001, "破军刀", 2), (620002, "天雷斩", 2), (620003, "万剑归宗", 2),
        (640001, "铁布衫", 4), (640002, "金钟罩", 4), (640003, "凌波微步", 4), (640004, "易筋锻骨", 4), (640005, "龟息功", 4),
        (640006, "狮吼功", 4), (640007, "混元功", 4), (640008, "九阳神功", 4), (640009, "太极心法", 4))])
# A second combo skill, of heroes 3001 and 3002: attributes 9 and 10 (暴伤, 控制; the screen shows 7-10).
ROWS.setdefault("reinforcement", []).append(dict(ID=2, attrs="9;10", heros="3001;3002", skills="25-610013"))
# The line-up tutorial's pages: type 0 the basic tab, 1 the advanced one; "heroId:slot;…" and
# at least two skills "id:id".
LAYOUTS["formationTutorial"] = "type:i name:s30 formationStr:s30 skillStr:s40 des:s900"
ROWS.setdefault("formationTutorial", []).extend([
    dict(type=0, name="攻守兼备", formationStr="2000:5;3002:2;3003:8", skillStr="600001:610013", des="前排抗伤，后排输出"),
    dict(type=0, name="快攻", formationStr="2000:5;3001:4;3004:6", skillStr="600001:610013", des="先手压制"),
    dict(type=1, name="铁桶阵", formationStr="2000:5;3001:2;3002:4;3003:6", skillStr="600001:610013:600001",
         des="层层防守")])
# The pages' trial fight (阵容试用, FormationTutorialPanel.MatchingClick): each hero a page names fights with its row's
# name and figures as the panel reads them (hp the blood, physicdmg the attack, physicdef the defence, magicdmg, magicdef) and
# with the skills Conf/hero gives it at the row's star; the actor takes the page's skills.
LAYOUTS["MatchingLineUp"] = ("id:i name:s32 star:i hp:i physicdmg:i physicdef:i magicdmg:i magicdef:i crit:i critadd:i "
                             "chase:i captive:i atkspeed:i")
ROWS.setdefault("MatchingLineUp", []).extend([dict(id=i, name=n, star=1, hp=hp, physicdmg=atk, physicdef=50, magicdef=50)
                                              for i, n, hp, atk in ((2000, "少侠", 1200, 150), (3001, "萧远", 1000, 180),
                                                                    (3002, "林岳", 1500, 100), (3003, "苏晴", 900, 120),
                                                                    (3004, "叶青", 900, 160))])
# Its opponent, stage 71201 (the number the panel fights): three sparring NPCs (the code fixes no id), whose figures the
# server gives (stReqNpcConf_CS), on battle map 10000.
ROWS.setdefault("npc", []).extend([dict(WORLD_NPC, ID=912000 + k, name="陪练侠客", actionId=2002) for k in (1, 2, 3)])
ROWS.setdefault("fuben", []).extend([dict(ID=71201, Name="阵容试用", GroupStr="912001,1|912002,2|912003,3", ChapterID=712,
                                          targetStr="912003", BattleMapID=10000, LevelLimit=1)])
# Secret books: two books of the first two meridians (SecretBookOpen serials 100, 101); per quality
# (1-9) the base stats and the breakthrough cap; the exp a level needs per quality; per attribute
# (SecretBookAttribute 1-12) the value ranges "low|high" that colour it by quality.
LAYOUTS["SecretBook"] = ("baseid:i name:s32 quality:i serialID:i serialName:s32 useLevel:i b_hp:i b_magicdmg:i "
                         "b_magicdef:i b_physicdmg:i b_physicdef:i cost_gold:i b_exp:i icon:i")
LAYOUTS["SecretBookAttribute"] = "quality:i hp:i magicdmg:i magicdef:i physicdmg:i physicdef:i maxlevel:i addrate:i"
LAYOUTS["SecretBookExp"] = "breakthroughLevel:i " + " ".join("quality_%d:i" % q for q in range(1, 10))
LAYOUTS["SecretBookColor"] = "attriID:i " + " ".join("quality%d:s16" % q for q in range(1, 10))
ROWS.setdefault("SecretBook", []).extend([
    dict(baseid=7001, name="易筋经", quality=2, serialID=100, serialName="任脉", useLevel=1, b_hp=100, b_physicdmg=10,
         cost_gold=1000, b_exp=10, icon=7001),
    dict(baseid=7002, name="洗髓经", quality=3, serialID=101, serialName="督脉", useLevel=10, b_hp=200, b_magicdmg=20,
         cost_gold=2000, b_exp=20, icon=7002)])
# A stored book sells for its item row's Price, looked up by the book's baseid (SecretBookChildDetialInfo.onClickRightBtn).
ROWS.setdefault("item", []).extend([
    dict(ID=7001, Name="易筋经", Type=7001, MaxNum=1, IsForSell=1, Price=500, Quality=2, UseLevel=1, Icon=7001, Desc="秘籍"),
    dict(ID=7002, Name="洗髓经", Type=7001, MaxNum=1, IsForSell=1, Price=800, Quality=3, UseLevel=10, Icon=7002, Desc="秘籍")])
ROWS.setdefault("SecretBookAttribute", []).extend(
    [dict(quality=q, hp=100 * q, magicdmg=10 * q, physicdmg=10 * q, maxlevel=10, addrate=10) for q in range(1, 10)])
ROWS.setdefault("SecretBookExp", []).extend(
    [dict(breakthroughLevel=lv, **{"quality_%d" % q: 10 * lv * q for q in range(1, 10)}) for lv in range(0, 12)])
ROWS.setdefault("SecretBookColor", []).extend(
    [dict(attriID=a, **{"quality%d" % q: "%d|%d" % (10 * (q - 1), 10 * q - 1 if q < 9 else 99999) for q in range(1, 10)})
     for a in range(1, 13)])
# Engraving: per engraving level, the bonus to attributes 7-10 (HeroMingkeConf).
LAYOUTS["heroMingke"] = "Level:i v7:i v8:i v9:i v10:i"
ROWS.setdefault("heroMingke", []).extend(
    [dict(Level=lv, v7=5 * lv, v8=5 * lv, v9=10 * lv, v10=5 * lv) for lv in range(1, 6)])
# Star energy: the dungeon stars each star level needs, one page of seven (XingNengPanel).
LAYOUTS["xingneng"] = "level:i needStar:i"
ROWS.setdefault("xingneng", []).extend([dict(level=lv, needStar=3 * lv) for lv in range(1, 8)])
# The gates the hero, leader-skill and secret-book screens name ("N级开启"): leader skills 13, advance 19,
# star-up 20, train 33, the secret books' understand, breakthrough and rewrite 85-87; level 15 each.
ROWS.setdefault("appOpen", []).extend(
    [dict(id=i, condition="1-15", name=n) for i, n in ((13, "主角技能"), (19, "侠客升阶"), (20, "侠客升星"), (33, "侠客修炼"),
                                                       (85, "秘籍参悟"), (86, "秘籍突破"), (87, "秘籍重写"))])


# ---- equipment and items ----
LAYOUTS["equip"] = "id:i name:s32 upgrade_level:i attribute:s64 id_next_level:i upgrade_material:s64 upgrade_change:s64"
LAYOUTS["equipUpgrade"] = "id:i name:s48 upgrade_level:i id_next_level:i upgrade_material:s64 autoStrengthenOrder:i"
LAYOUTS["equipStrengthen"] = "strengthen_level:i gold:i"
LAYOUTS["equipChongZhu"] = ("strengthen_level:i gold:i diamond:i crit:s64 crit_def:s64 combo:s64 atk_speed:s64 "
                            "crit_add:s64")
LAYOUTS["refining"] = "level:i costItemStr:s12 firstAttactk:i crit:i critDamage:i batter:i control:i"
LAYOUTS["purification"] = "colorType:i rate:i"
LAYOUTS["stone"] = "id:i name:s32 stoneLevel:i nextID:i stoneType:i addProperty:i composeNums:i Exp:i totalExp:i"
LAYOUTS["seal"] = "fengling_level:i fengling_item:s48 attr_add_6:i attr_add_7:i attr_add_8:i attr_add_9:i attr_add_10:i"
LAYOUTS["pieceSplit"] = "id:i pieceName:s32 splitCount:i"
# Items (Type / 1000 is the bag tab: 3 equipment, 4 gems, 6 materials; UseType 2 is used at once, 3 not at all, 6
# opens the gem screen, 16 the quick-use pop's one-key equip, ItemConf.ItemUseType.ONEKEY); equipment ids end in their slot (EquipManager.getEquipPos), a gem's in its level.
ITEM = dict(MaxNum=999, Quality=2, UseLevel=1)
ROWS.setdefault("item", []).extend([
    dict(ITEM, ID=1003, Name="合成符", Type=6001, Icon=1003, Desc="宝石合成所需", UseType=6),
    dict(ITEM, ID=1004, Name="小还丹", Type=6002, IsForSell=1, Price=5, Quality=3, Icon=1004, Desc="服用回复体力", UseType=2),
    # the smelt stone (used: opens smelting, UseType 10) and the smelt's protection charm
    dict(ITEM, ID=1005, Name="熔炼石", Type=6003, Icon=1005, Desc="熔炼装备属性", UseType=10),
    dict(ITEM, ID=1006, Name="保护符", Type=6004, Icon=1006, Desc="熔炼时保护锁定属性", UseType=3),
    dict(ITEM, ID=210000, Name="青铜护甲", Type=3002, MaxNum=1, UseType=16, Icon=210000, Desc="护甲"),
    dict(ITEM, ID=210001, Name="青铜头盔", Type=3002, MaxNum=1, UseType=16, Icon=210001, Desc="头盔"),
    dict(ITEM, ID=210003, Name="青铜长剑", Type=3002, MaxNum=1, UseType=16, Quality=3, Icon=210003, Desc="长剑"),
    dict(ITEM, ID=220000, Name="白银护甲", Type=3002, MaxNum=1, UseType=16, Quality=3, Icon=220000, Desc="护甲"),
    dict(ITEM, ID=220001, Name="白银头盔", Type=3002, MaxNum=1, UseType=16, Quality=3, Icon=220001, Desc="头盔"),
    dict(ITEM, ID=220003, Name="白银长剑", Type=3002, MaxNum=1, UseType=16, Quality=4, Icon=220003, Desc="长剑"),
    dict(ITEM, ID=301001, Name="红宝石1级", Type=4001, Icon=301001, Desc="宝石"),
    dict(ITEM, ID=301002, Name="红宝石2级", Type=4001, Quality=3, Icon=301002, Desc="宝石"),
    # two hero pieces for refining (ids of this part's own; the hero pieces of the heroes' chips are the heroes part's)
    dict(ITEM, ID=409001, Name="少侠碎片", Type=2001, Quality=3, Icon=2001, Desc="碎片", HeroId=2000),
    dict(ITEM, ID=409002, Name="女侠碎片", Type=2001, Quality=3, Icon=2002, Desc="碎片", HeroId=2001),
    # a choose-one gift (UseType 14: the bag's use opens the choice screen, which asks the server for its rewards)
    dict(ITEM, ID=1007, Name="自选礼包", Type=6005, Icon=1007, Desc="从几种奖励中任选其一", UseType=14),
    # the rename card (ChangeNamePanel.changeNameNeedCardId; UseType 13: the bag's use opens the rename screen)
    dict(ITEM, ID=602500, Name="改名卡", Type=6007, Icon=602500, Desc="修改角色名字", UseType=13),
    # a gift box (UseType 1: the bag's use opens UI_USE_ITEM_PANEL, which picks how many to open)
    dict(ITEM, ID=95001, Name="药品礼包", Type=6006, Icon=95001, Desc="打开可获得金疮药", UseType=1),
])
# An equipment's attribute, its advance to the next id and the materials ("itemId:count,…"; none at the top).
ROWS.setdefault("equip", []).extend([
    dict(id=210000, name="青铜护甲", upgrade_level=1, attribute="3", id_next_level=220000, upgrade_material="1001:2"),
    dict(id=210001, name="青铜头盔", upgrade_level=1, attribute="4", id_next_level=220001, upgrade_material="1001:9"),
    dict(id=210003, name="青铜长剑", upgrade_level=1, attribute="5", id_next_level=220003, upgrade_material="1001:2"),
    dict(id=220000, name="白银护甲", upgrade_level=2, attribute="6"),
    dict(id=220001, name="白银头盔", upgrade_level=2, attribute="7"),
    dict(id=220003, name="白银长剑", upgrade_level=2, attribute="8")])
ROWS.setdefault("equipUpgrade", []).extend([
    dict(id=210000, name="青铜护甲", upgrade_level=1, id_next_level=220000, upgrade_material="1001:2"),
    dict(id=210001, name="青铜头盔", upgrade_level=1, id_next_level=220001, upgrade_material="1001:9"),
    dict(id=210003, name="青铜长剑", upgrade_level=1, id_next_level=220003, upgrade_material="1001:2"),
    dict(id=220000, name="白银护甲", upgrade_level=2),
    dict(id=220001, name="白银头盔", upgrade_level=2),
    dict(id=220003, name="白银长剑", upgrade_level=2)])
# Strengthen gold by level (a level's row holds from it up), recast, forge (level, cost "itemId:count", attributes),
# smelt colours by rate.
ROWS.setdefault("equipStrengthen", []).extend([dict(strengthen_level=0, gold=100), dict(strengthen_level=10, gold=500)])
ROWS.setdefault("equipChongZhu", []).extend([
    dict(strengthen_level=0, gold=200, crit="1,2", crit_def="1,2", combo="1,2", atk_speed="1,2", crit_add="1,2")])
# The top forge level carries no cost: the max level's mark (EquipRefiningPage.OnRetEquipRefiningInfo).
ROWS.setdefault("refining", []).extend([
    dict(level=i, costItemStr="1001:1" if i < 3 else "", firstAttactk=i, crit=i, critDamage=i, batter=i, control=i)
    for i in (1, 2, 3)])
ROWS.setdefault("purification", []).extend([dict(colorType=i, rate=10 * i) for i in range(1, 6)])
# Gems (stoneType 3 adds outer defence, as equipment of slot 0) and the seal levels' materials and bonuses (50 is the cap).
ROWS.setdefault("stone", []).extend([
    dict(id=301001, name="红宝石1级", stoneLevel=1, nextID=301002, stoneType=3, addProperty=20, composeNums=3, Exp=10,
         totalExp=10),
    dict(id=301002, name="红宝石2级", stoneLevel=2, stoneType=3, addProperty=50, composeNums=3, Exp=30, totalExp=40)])
ROWS.setdefault("seal", []).extend([
    dict(fengling_level=i, fengling_item="1001:%d" % (i + 1), attr_add_6=100 * i, attr_add_7=100 * i, attr_add_8=100 * i,
         attr_add_9=100 * i, attr_add_10=100 * i) for i in (1, 2, 3, 4, 50)])
ROWS.setdefault("pieceSplit", []).extend([dict(id=409001, pieceName="少侠碎片", splitCount=5),
                                          dict(id=409002, pieceName="女侠碎片", splitCount=8)])
# The level goals (TargetLevelSystem: OpenType 1 shows the goal's hero, RoleShow; "0" for no line-up, skills or art;
# the reward "itemId:count:…").
LAYOUTS["TargetLvel"] = ("Id:i name:s32 OpenLevel:i OpenType:i RoleShow:i RoleFormation:s256 RoleSkill:s256 Image:s256 "
                         "Bouns:s256 levelIcon:i formationNmae:s256 dec:s256")
ROWS.setdefault("TargetLvel", []).extend([
    dict(Id=1, name="初出茅庐", OpenLevel=1, OpenType=1, RoleShow=2000, RoleFormation="0", RoleSkill="0", Image="0",
         Bouns="1001:2", levelIcon=2001, dec="少侠初入江湖"),
    dict(Id=2, name="小有名气", OpenLevel=10, OpenType=1, RoleShow=2001, RoleFormation="0", RoleSkill="0", Image="0",
         Bouns="1001:5", levelIcon=2002, dec="女侠名动一方"),
    # A line-up goal (OpenType 2): its heroes "heroId:pos" (2000 the actor), its leader skills "row:skillId:level";
    # 装备阵容 sends them (stReplaceFmtHeros_CS).
    dict(Id=3, name="阵容初成", OpenLevel=15, OpenType=2, RoleShow=2000, RoleFormation="2000:5|3001:4|3002:6",
         RoleSkill="1:600001:1|2:620001:10", Image="0", Bouns="1001:3", levelIcon=2001, formationNmae="新手速成流",
         dec="三人成阵，攻守兼备")])
# Feature gates of the equipment tabs (strengthen, advance, forge, smelt) and the gem screen.
ROWS.setdefault("appOpen", []).extend([dict(id=i, condition="1-%d" % lv, name=n) for i, lv, n in
                                       ((14, 5, "强化"), (15, 10, "进阶"), (49, 20, "锻造"), (50, 25, "熔炼"),
                                        (23, 15, "宝石"))])


# ---- activities, shops and notices ----
# The calendar's activities (ActiveItem.onClickParticipate: 102-118; 104, 119 and 120 are above, with the world), all day
# from level 0; act_type 1 the first tab, 2 the second (PvP).
ROWS.setdefault("ActiveTotal", []).extend([
    dict(act_id=i, name=n, funOpen=0, icon=1, act_type=t, constraint="1-0", open_way="2", open_time="0", timedesc="全天",
         num=5, rewardIntr="奖励", activeness=10)
    for i, n, t in ((102, "幽灵山庄", 1), (103, "门派试炼", 1), (105, "技巧竞技", 2), (106, "匹配赛", 2),
                    (107, "阵营战", 2), (108, "阵营推图", 2), (109, "门派运镖", 1), (110, "门派劫镖", 1),
                    (112, "摇一摇", 1), (113, "无尽之乐", 1), (114, "摇钱树", 1), (115, "江湖宴饮", 1), (116, "组队副本", 1),
                    (117, "门派争霸", 2), (118, "组队讨伐", 1))]
    # the inn's stamina at lunch and dinner (GetPowerPanel shows the windows)
    + [dict(act_id=111, name="悦来客栈", funOpen=0, icon=1, act_type=1, constraint="1-0", open_way="1",
            open_time="12:00-14:00;18:00-20:00", timedesc="12:00-14:00 18:00-20:00", num=2, rewardIntr="体力", activeness=5)])
# VIP levels (VipConf.Read), V0-V15 as the VIP screen pages them (its backgrounds Texture1-15); ConfigManager keeps a
# level only when powerBuyTime > 0. Free and sale packs "id:count|…".
LAYOUTS["vip"] = ("level:i money:i dayBonus:s256 exchangeGold_count:i powerBuyTime:i fubenResetTime:i paiweiBuyTime:i "
                  "vip_fbexp:i vip_ylgold:i vip_ylcount:i vip_ZiJinCount:i vip_happyforest:i buqianTime:i bloodNum:i "
                  "atkNum:i magicAtkNum:i powerMaxNum:i shopDiscount:i freeItems:s256 peckOldPrice:i peckNewPrice:i "
                  "saleItems:s256 item:s16 privilegeDes:s768 vipIcon:i")
ROWS.setdefault("vip", []).extend([
    dict(level=v, money=m, exchangeGold_count=3 + v, powerBuyTime=2 + v, fubenResetTime=v, paiweiBuyTime=1 + v,
         vip_ylcount=3 + v, vip_ZiJinCount=5 + v, vip_happyforest=3, buqianTime=v, powerMaxNum=100, shopDiscount=100,
         freeItems="1001:%d" % (v + 1), peckOldPrice=100 * v, peckNewPrice=50 * v, saleItems="1001:%d" % (2 * v),
         privilegeDes="V%d特权：每日可购买体力%d次" % (v, 2 + v))
    for v, m in ((0, 0), (1, 60), (2, 300), (3, 1000), (4, 2000), (5, 5000), (6, 10000), (7, 20000), (8, 30000), (9, 50000),
                 (10, 80000), (11, 120000), (12, 200000), (13, 300000), (14, 500000), (15, 1000000))])
# The event hub (ActivitiesPanel): ACTIVITIES itself (88, kept in the open list while a child is open) and
# its pages by feature id (ActivitiesPanel.OnSelect), children of 88 in sortIndex order (65 and 80 are above).
ROWS.setdefault("appOpen", []).extend(
    [dict(id=88, condition="1-1", name="活动")]
    + [dict(id=i, condition="1-1", parentID=88, name=n, sortIndex=k) for k, (i, n) in enumerate((
        (90, "开服基金"), (91, "每日充值"), (101, "战力排行"), (63, "七日狂欢"), (73, "感恩回馈"), (74, "名将回馈"),
        (75, "福利回馈"), (76, "锻造返利"), (77, "充值返利"), (78, "招募返利"), (79, "宝石返利"), (83, "元宝返利"),
        (81, "红包商城"), (82, "紫禁排名"), (104, "每日在线"), (105, "每日首充"), (106, "限时特价"), (107, "累计充值"),
        (108, "合服特惠")), 3)])
# Goods of the mall and the points shops (Xml/itemstore.xml, massiveShop.xml, redstore.xml) besides 1001.
ROWS.setdefault("item", []).extend([
    dict(ID=21001, Name="大还丹", Type=1, MaxNum=999, IsForSell=1, Price=30, Quality=2, UseLevel=1, Icon=1001,
         Desc="恢复内力", UseType=0, HeroId=0),
    dict(ID=21002, Name="体力丹", Type=1, MaxNum=999, IsForSell=1, Price=50, Quality=3, UseLevel=1, Icon=1001,
         Desc="恢复体力", UseType=0, HeroId=0)])
# Notices (ActiveSysMsgConf): 1 the text notice of a closed server (SysTextNotifyPanel: little titles "|",
# content sections "|" and lines "#"), 2 the pictures of the login notice (resIdStr "id;id"), 4 picks the picture notice.
LAYOUTS["ActiveNews"] = "id:i name:s20 title:s100 littleTitle:s100 content:s2400 type:i resIdStr:s15"
ROWS.setdefault("ActiveNews", []).extend([
    dict(id=1, name="维护公告", title="停服维护公告", littleTitle="维护时间|维护内容",
         content="今日10:00至12:00停服维护#请耐心等待|修复已知问题", type=1),
    dict(id=2, name="图片公告", title="新版本公告", type=2, resIdStr="900001;900002"),
    dict(id=3, name="登录公告", title="登录公告", type=4)])
# The heroes the 7-day gift shows (SevenGiftPanel: 1003 until the second day is claimed, then 1013), not in the handbook.
ROWS.setdefault("hero", []).extend([dict(HERO, id=1003, name="燕青", actionResId=2001, sex=1, isOpen=0),
                                    dict(HERO, id=1013, name="花荣", actionResId=2001, sex=1, isOpen=0)])
# The hero the daily first recharge previews (FirstRechargePanel: a day's reward item with a HeroId shows that hero and
# its skills at the day's star in the five skill slots), not in the handbook, and its shard (Type 2001, the hero piece).
ROWS.setdefault("hero", []).append(dict(HERO, id=97001, name="花无缺", actionResId=2001, sex=1, isOpen=0, chipId=970002,
                                        skillIds=";".join("%d:600002-620001-630001-640001-640002" % s for s in range(1, 6))))
ROWS.setdefault("item", []).append(dict(ID=970002, Name="花无缺碎片", Type=2001, MaxNum=999, Quality=4, UseLevel=1, Icon=2001,
                                        Desc="侠客碎片", HeroId=97001))
# Endless joy's stages (Xml/happy_forest.xml): their fights (fuben type 6, a chapter of their own), and the
# damage tiers, the reward of each "tier:count" and its icon; type 3 (the coin envoy) shows coins only.
LAYOUTS["HappyForestReward"] = "fubenID:i type:i hurt:s128 rewardNum:s128 icon:s128"
ROWS.setdefault("fuben", []).extend([
    dict(ID=21300 + t, Type=6, Name="无尽之乐", ChapterID=213, GroupStr="340001,1|340002,2|340003,3|340004,4", targetStr="340004",
         BattleMapID=10000, LevelLimit=1) for t in (1, 2, 3, 4)])
ROWS.setdefault("HappyForestReward", []).extend([
    dict(fubenID=21300 + t, type=t, hurt="1000/5000", rewardNum="1:1/2:2", icon="1001/1001") for t in (1, 2, 3, 4)])
# The team dungeon's two stages (Xml/miss_team.xml), a chapter of their own against the guide battle's bandits;
# bonus the items its reward preview draws from.
ROWS.setdefault("fuben", []).extend([
    dict(ID=70000 + k, Type=3, Name=n, ChapterID=701, GroupStr="340001,1|340002,2|340003,3|340004,4", targetStr="340004",
         BattleMapID=10000, LevelLimit=1, bonus="1001:1|21001:1|21002:1") for k, n in ((1, "藏书阁上层"), (2, "藏书阁下层"))])
# The ranked duel's robots (QualifyingPanel.flushOther): a robot's rank falls in the bracket from its start up to
# the next start ("fubenId,…", one picked at random); each is a fight of a type and chapter of its own against the guide
# battle's bandits, whose name, target's level and sex (Xingbie) the opponent list shows.
LAYOUTS["robitRank"] = "start:i funbenIdList:s64"
ROWS.setdefault("robitRank", []).extend([dict(start=1, funbenIdList="80001"), dict(start=100, funbenIdList="80002")])
ROWS.setdefault("fuben", []).extend([
    dict(ID=80000 + k, Type=5, Name=n, ChapterID=801, GroupStr="340001,1|340002,2|340003,3", targetStr="340003",
         BattleMapID=10000, LevelLimit=1, Xingbie=1) for k, n in ((1, "擂台高手"), (2, "擂台新秀"))])
# What resource recovery gives (WelfareProxy.GetResItemId): experience 100003 and battle merit 100014.
ROWS.setdefault("item", []).extend([
    dict(ID=100003, Name="经验", Type=1, MaxNum=999999, Quality=2, Icon=100003),
    dict(ID=100014, Name="战功", Type=1, MaxNum=999999, Quality=2, Icon=100014)])

# ---- guild, guide and tasks ----
# The guild's gated activities (GangActiveGrid): 38 the trial (its tip names the level), 67 the turntable.
ROWS.setdefault("appOpen", []).extend([dict(id=38, condition="1-30", name="门派试炼"),
                                       dict(id=67, condition="1-20", name="门派转盘")])
# The guild trial's stage (Xml/guildTrail fubenId), of a type and chapter of its own (no story chapter): the
# guide battle's bandits, three drops shown on the trial screen.
ROWS.setdefault("fuben", []).extend([
    dict(ID=60001, Type=4, Name="门派试炼", ChapterID=601, GroupStr="340001,1|340002,2|340003,3|340004,4",
         targetStr="340004", BattleMapID=10000, LevelLimit=1, bonus="1001:1|1001:2|1001:3")])
# Daily tasks (taskType 3) whose "go" opens their screen (TaskPanel.executeDialory by stepType): 41 the bubble
# box, 42 the guild turntable, 43 the guild trial, 34 the activity calendar's PvP tab.
ROWS.setdefault("task", []).extend([
    dict(taskID=3001, taskName="泡泡传情", taskType=3, limitLevel=1, stepType=41, stepParameter="1", rewardItem="1001:1",
         iconID=1, taskDesition="日常", taskDescripe="打开泡泡盒子，回应一个泡泡", taskGrade="0"),
    dict(taskID=3002, taskName="门派转盘", taskType=3, limitLevel=1, stepType=42, stepParameter="1", rewardItem="1001:1",
         iconID=1, taskDesition="日常", taskDescripe="转动一次门派转盘", taskGrade="0"),
    dict(taskID=3003, taskName="门派试炼", taskType=3, limitLevel=1, stepType=43, stepParameter="1", rewardItem="1001:2",
         iconID=1, taskDesition="日常", taskDescripe="挑战一次门派试炼", taskGrade="0"),
    dict(taskID=97006, taskName="竞技切磋", taskType=3, limitLevel=1, stepType=34, stepParameter="1", rewardItem="1001:2",
         iconID=1, taskDesition="日常", taskDescripe="参加一次竞技玩法", taskGrade="0")])
# Bounty (taskType 4), camp (7) and team-wanted (8) tasks. A graded task's rewardItem holds one "#" group per
# taskGrade letter (the server's task_grade 1-5 picks S-D); stepType 30 fights the NPC that stepParameter "npc#count" names (the
# team-wanted tracker names it: MainTaskAndTeam reads monsterID), 9 opens the hero dungeon, 47 the camp screen.
GRADED = dict(limitLevel=1, iconID=1, taskGrade="S/A/B/C/D", rewardItem="1001:10#1001:8#1001:6#1001:4#1001:2")
ROWS.setdefault("task", []).extend([
    dict(GRADED, taskID=97001, taskName="缉拿江洋大盗", taskType=4, stepType=30, stepParameter="380001#1", taskDesition="悬赏",
         taskDescripe="击败城外的江洋大盗"),
    dict(GRADED, taskID=97002, taskName="英雄试炼", taskType=4, stepType=9, stepParameter="1", taskDesition="悬赏",
         taskDescripe="挑战一次英雄副本"),
    dict(GRADED, taskID=97003, taskName="切磋武林盟卫士", taskType=7, stepType=30, stepParameter="304006#1", taskDesition="阵营",
         taskDescripe="击败敌对阵营的卫士"),
    dict(GRADED, taskID=97004, taskName="阵营巡视", taskType=7, stepType=47, stepParameter="1", taskDesition="阵营",
         taskDescripe="查看一次阵营"),
    dict(taskID=97005, taskName="通缉江洋大盗", taskType=8, limitLevel=1, stepType=30, stepParameter="390001#1",
         rewardItem="1001:5", iconID=1, taskDesition="通缉", taskDescripe="组队抓捕江洋大盗", taskGrade="0", loopId=1)])
# The team-wanted task's monster (NpcFuncType.teamWantedMonster, 19; the task names 390001): a family, one NPC a level
# bracket (Cmd_6327 reads the stage of the NPC whose id's third digit is the team's average level / 10 - 1, up to
# TeamManager.MAX_LEVEL 100), each with its team stage (fubenId; the leader's tap sends it, 6329), on the city
# (Xml/MapConfig.xml). The stages are team fights (Type 3, as the team dungeon's), a chapter of their own.
ROWS.setdefault("npc", []).extend([dict(WORLD_NPC, ID=390001 + 1000 * b, name="江洋大盗", funcType=19, fubenId=91101 + b,
                                        actionId=2002, level=10 * (b + 1), battle_level=10 * (b + 1)) for b in range(10)])
ROWS.setdefault("fuben", []).extend([
    dict(ID=91101 + b, Type=3, Name="通缉江洋大盗", ChapterID=911, GroupStr="340001,1|340002,2|340003,3|340004,4",
         targetStr="340004", BattleMapID=10000, LevelLimit=10 * (b + 1)) for b in range(10)])
# A treasure map (Type 6010: CangBaotuManager seeks building 1400000 + the id's last digit) and that building on the
# city (Xml/MapConfig.xml), of type 1: reaching it asks the server for the map's reward (6697).
ROWS.setdefault("item", []).extend([dict(ID=970001, Name="潜龙图", Type=6010, MaxNum=99, Quality=3, UseLevel=1, Icon=970001,
                                         Desc="标记着宝藏的位置")])
ROWS.setdefault("build", []).extend([dict(id=1400001, name="藏宝机关", resId=970001, type=1, interactiveDis=5)])


# ---- HUD, social and login screens ----
def add_absent(table, key, rows):
    """Adds the rows whose id no part above has given the table (the readers Add by id, a second row throws)."""
    have = set(r[key] for r in ROWS.setdefault(table, []))
    ROWS[table].extend(r for r in rows if r[key] not in have)


# The HUD's feature buttons (their AppInfo ids in src/Resources/prefabs.txt: Toolbar reads each id's row): the server's
# open list shows them, its red-dot list marks them (pointType 1). 17 (recruit) has the unlock notice (AppOpenPanel:
# intro, icon by number); 901 is the hot-update feature, the Lua screen UI_Lua_Notice on MainMenu's luaNoticeBtn
# (MainMenu.CheckHotUpdateApp).
add_absent("appOpen", "id", [dict(id=i, condition="1-1", pointType=1, name=n) for i, n in (
    (5, "商城"), (6, "邮件"), (22, "经脉"), (23, "宝石"), (46, "福利"), (52, "副本"), (62, "首充"),
    (88, "活动"), (96, "我要变强"), (104, "在线礼包"), (111, "炼化"))]
    + [dict(id=17, condition="1-1", isNotice=1, pointType=1, name="招募", intro="招募已开启，快去招募侠客", spriteName="17"),
       dict(id=901, condition="1-1", name="江湖公告", hotUpdate=1, path="topParent/topList/luaNoticeBtn",
            moduleName="UI_Lua_Notice")])
# The next features to unlock, shown on the HUD by the hero's level (AppOpenTips).
LAYOUTS["appOpenTips"] = "id:i openLevel:i name:s24 resId:i"
ROWS.setdefault("appOpenTips", []).extend([dict(id=1, openLevel=10, name="排行榜", resId=101),
                                           dict(id=2, openLevel=30, name="炼化", resId=111)])
# The revenge fight (EnemyGridItem starts BattleAIManager.StartContinueBattle on dungeon 999998).
add_absent("fuben", "ID", [dict(ID=999998, Name="仇人刺杀", GroupStr="340001,1", ChapterID=9999, targetStr="340001",
                                BattleMapID=10000, LevelLimit=1)])
# The icon a mail without attachments shows in the mail list (MailItemGrid: item 100010).
add_absent("item", "ID", [dict(ID=100010, Name="系统邮件", Type=1, MaxNum=1, Quality=1, Icon=100010)])


# ---- social: flowers and bubbles ----
# The four flowers the flower screen gives (FlowerGridItem.Reset: types 1-4 are items 103201-103204) and their prices
# in ingots (keyValue keys 41-44, the price of each flower the bag lacks).
add_absent("item", "ID", [dict(ID=103200 + i, Name=n, Type=1, MaxNum=999, Quality=i, UseLevel=1, Icon=103200 + i,
                                Desc="赠送好友，增加亲密度") for i, n in ((1, "鲜花"), (2, "玫瑰"), (3, "百合"), (4, "牡丹"))])
LAYOUTS["keyValue"] = "key:i value:i"
ROWS.setdefault("keyValue", []).extend([dict(key=40 + i, value=v) for i, v in ((1, 5), (2, 10), (3, 20), (4, 50))])
# The other bubbles (each reads its row's quick replies, a system bubble its tips): 2 revenge; 4-8 the help
# bubbles (PbActiveType: bounty refresh, strengthen, gems, materials, training); 10 the camp war's and 11 the
# battlefield's system bubbles (SystemPaopaoTypeEnum), 13 the manor exploration (BasePaopao.HandlerTxtPaopao).
add_absent("paopao", "type", [dict(type=t, text=n + "泡泡", tips=tip, sysCallTxt=r.split("|")[0], otherCallTxt=r,
                                   myCallTxt=r.split("|")[0]) for t, n, tip, r in (
    (2, "复仇", "有人向你寻仇", "放马过来|冤家宜解不宜结"),
    (4, "悬赏", "有人请你帮忙刷新悬赏任务", "举手之劳|下次吧"),
    (5, "强化", "有人请你帮忙强化装备", "举手之劳|下次吧"),
    (6, "宝石", "有人请你帮忙镶嵌宝石", "举手之劳|下次吧"),
    (7, "材料", "有人请你帮忙收集材料", "举手之劳|下次吧"),
    (8, "修炼", "有人请你帮忙修炼", "举手之劳|下次吧"),
    (10, "阵营战", "阵营战开始了，快去参战吧", "冲啊|稍后就到"),
    (11, "战场", "战场开启了，快去参战吧", "冲啊|稍后就到"),
    (13, "庄园探险", "庄园探险开始了", "出发|稍后就到"))])

# ---- a server-run fight's buffs ----
# Buffs a server's fight names (stBattleBuffEffectPKG_SC, stSyncBattleBuffList_SC; the code fixes no id): 920001 a burn
# (its damage floats as HpDianran, character 1001), 920002 a stun (xuanyun: the hero's unique skill is blocked).
LAYOUTS["buff"] = "ID:i name:s32 effectId:i effectPosType:i effectCharacterIds:s64 " + " ".join(f + ":i" for f in """
    buffBeAttackCharacterId buffBeAttackEffect buffBeAttackEffectPosType probability round precondition cd repeatType
    repeatCount isDebuff buffParam atk def magicAtk magicDef criticalRating criticalDamage speed Multiple buffProbalility
    extraBlood hit Dodge criticalPercentAdd normalSkillDodge pursuePerAdd atkAdd defAdd magicAtkAdd magicDefAdd
    criticalRatingAdd criticalDamageAdd speedAdd MultipleAdd buffProbalilityAdd percentReduce percentReback atkPercent
    atkPercentDefender magicAtkPercent magicAtkPercentDefender normalPercent normalPercentDefender uniquePercent
    uniquePercentDefender pursuePercent pursuePercentDefender vampirePercent curePercent curePercentDefender paramIndex
    paramShield atkReduce atkReduceDefender magicAtkReduce magicAtkReduceDefender xuanyun dingshen jinmo mabi sleep
    interrupt hunluan mianyiDebuff rebackDebuff chaofeng mianyichaofeng enemyNotDie notBeDied mark chakra
    extraNormalSkill remainBloodRate remainBloodAddHurt debuffAddHurt remainBloodAddDef remainBloodPursue chakraAddHurt
    chakraPursue notCostChakraNoCd pursueByChakra beAttackerBuff NoCD removeBuffState removeMarkState zhenfa pursueA
    pursueB pursueC avoidPursue avoidHurt avoidMagicAtk avoidAtk bloodChangeParam addAttackerState buffType
    roundEffectCount roundReborn probabilityReborn rebornParam buffEffectType removeType shineBuff""".split())
ROWS.setdefault("buff", []).extend([
    dict(ID=920001, name="燃烧", buffBeAttackCharacterId=1001, probability=1000, round=2, isDebuff=1, buffType=1),
    dict(ID=920002, name="眩晕", probability=1000, round=1, isDebuff=1, xuanyun=1, buffType=2)])

# The combined entry: a skill of Type 7 (SkillType.HETI_OUT) whose stage names the heroes it joins (hetiId), shown
# with UI_FIT_SKILL_PANEL when a fight casts it (the code fixes no id); its stage for the caster 2000's sex 1.
ROWS.setdefault("skill", []).append(dict(SKILL, ID=920001, Name="双侠合璧", Type=7, SkillProcId=920001, ComboCount=1))
ROWS.setdefault("skillProc", []).append(dict(PROC, id=92000101, sex=1, hetiId="2000,2001"))

# The ghost villa's stages (YouLingMainPanel's 15 nodes): each stage's chest, ghost coins and items "itemId:count,…"
# (ExploreRewardOncePanel previews a stage not yet won with its coins and items 100006 and 100010); 100006 the
# cultivation points (修炼点, WelfareProxy.GetResItemId's xiuliandian).
LAYOUTS["toysRewards"] = "guanka_no:i ghost_coin:i item1:s256"
ROWS.setdefault("toysRewards", []).extend([dict(guanka_no=n, ghost_coin=10 * n, item1="100006:%d" % (5 * n)) for n in range(1, 16)])
add_absent("item", "ID", [dict(ID=100006, Name="修炼点", Type=1, MaxNum=999999, Quality=2, Icon=100006)])

# The trial NPC's fights (TestNpcDialogPanel: ConfigManager.testSingleMap / testTeamMap by the role's level): one
# stage of Type 19 (one opponent) and one of Type 20 (a team) for each level up to 100 (TeamManager.MAX_LEVEL), each
# a chapter of its own against the guide battle's bandits (the code fixes no id: 921000 + level, 922000 + level).
ROWS.setdefault("fuben", []).extend(
    [dict(ID=921000 + lv, Type=19, Name="单人试炼", ChapterID=921, GroupStr="340001,1", targetStr="340001", BattleMapID=10000,
          LevelLimit=lv) for lv in range(1, 101)]
    + [dict(ID=922000 + lv, Type=20, Name="组队试炼", ChapterID=922, GroupStr="340001,1|340002,2|340003,3|340004,4",
            targetStr="340004", BattleMapID=10000, LevelLimit=lv) for lv in range(1, 101)])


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
