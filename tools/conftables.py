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

# The hero growth strings are parsed as numbers for every row with an id, mingke as "key-value".
HERO = dict(baseStar=1, baseQuality=1, growth="1", qualityAdd="0", bloodGrowth="1", atkGrowth="1",
            defGrowth="1", magicAtkGrowth="1", magicDefGrowth="1", mingke="1-1", isOpen=1,
            showQuality=1, skillIds="1:610013;2:610013;3:610013;4:610013;5:610013")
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
    "FactionCombatRule": [dict(ID=1, TitleWords="规则", BtnWords="确定", RuleWords="")],
    "name": [dict(BoyName_1="云", BoyName_2="飞", GrilName_1="雪", GrilName_2="儿", nickName="小"),
             dict(BoyName_1="天", BoyName_2="行", GrilName_1="月", GrilName_2="灵", nickName="阿")],
    "loadingTips": [dict(id=1, tips="加载中，请稍候")],
    # Titles (job 12): text titles, two of the ranking tab (creatType 1), one of the activity tab.
    "title": [dict(id=1, name="天下第一", quality=3, showType=1, creatType=1, conditionStr="排行榜第一", limitStr="无"),
              dict(id=2, name="武林新秀", quality=1, showType=1, creatType=1, conditionStr="等级达到10", limitStr="无"),
              dict(id=3, name="侠义之士", quality=2, showType=1, creatType=2, conditionStr="完成活动", limitStr="无")],
    "item": [dict(ID=1001, Name="金疮药", Type=1, MaxNum=999, IsForSell=1, Price=10, Quality=1,
                  UseLevel=1, Icon=1001, Desc="恢复气血", UseType=0, HeroId=0)],
    # processType 0 is the city flow (MapProcess_0); resId names the map's bundle, kept apart from the
    # level names (100, 10000…) so that the bundle's placeholder does not take the level's components.
    "map": [dict(id=100, processType=0, resId=2000100, lightMapResId=2000100, mapName="主城", mapMusic=101002, backToCity=100,
                 isAllowTeam="true"),
            dict(id=10000, processType=0, resId=2010000, lightMapResId=2010000, mapName="战场", backToCity=100),
            dict(id=20000, processType=0, resId=2020000, lightMapResId=2020000, mapName="活动", mapMusic=101002, backToCity=100),
            dict(id=30000, processType=0, resId=2030000, lightMapResId=2030000, mapName="创建角色", backToCity=100),
            dict(id=40000, processType=0, resId=2040000, lightMapResId=2040000, mapName="招募", backToCity=100),
            # a boss dungeon (job 32, flow 6, MapProcess_6) on the city's bundle
            dict(id=106, processType=6, resId=2000100, lightMapResId=2000100, mapName="副本", mapMusic=101002, backToCity=100)],
    # Ids the code looks up with conditionList[0] (TaskManager, CampPanel, ActorInfoPanel, GangActiveGrid,
    # CampTuiController: AppType.ZHEN_YING = 35); condition "type-value" (1 = level).
    "appOpen": [dict(id=i, condition="1-1", name="功能%d" % i) for i in (16, 24, 25, 30, 35, 37, 38, 39, 40, 89)]
    # The event hub's tabs (job 75): children of ACTIVITIES (88), ordered by sortIndex.
             + [dict(id=65, condition="1-1", parentID=88, name="消费排行", sortIndex=2),
                dict(id=80, condition="1-1", parentID=88, name="消费返利", sortIndex=1)],
    "hero": [dict(HERO, id=2000, name="少侠", actionResId=2001, sex=1),
             dict(HERO, id=2001, name="女侠", actionResId=2002, sex=2)],
    "npc": [dict(NPC, ID=i, name="侠客", actionId=2001, skillInfoStr="600001") for i in (341001, 341002, 341003)]
         + [dict(NPC, ID=i, name="山贼", actionId=2002, skillInfoStr="600001") for i in (340001, 340002, 340003, 340004)],
    # 600001 the guide NPCs' normal attack (Type 1, one combo point a hit), 610013 the guide hero's combined
    # skill (Global.defaultGuideHeroHetiSkill: the assistant skill, Type 5, cast for 3 combo points), which
    # strikes all four bandits (2007: a number of random heroes of the other team, TargetTeam 2) at 100x attack.
    "skill": [dict(SKILL, ID=600001, Name="普通攻击", Type=1, SkillProcId=600001, ComboCount=1),
              dict(SKILL, ID=610013, Name="合体技", Type=5, SkillProcId=610013, CostCombo=3, AttackArgs="10000|0",
                   skillTargetType=2007, TargetTeam=2, TargetNum=4)],
    # Each skill's presentation: one stage (id = SkillProcId, level digit 0, stage digit 1) for the NPCs' sex 0.
    # The normal attack's stage again for the heroes' sex 1 (hero 2000 in a line-up, job 38).
    "skillProc": [dict(PROC, id=60000101), dict(PROC, id=61001301, cameraPath="6100131"), dict(PROC, id=60000101, sex=1)],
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
    # The guild create screen's random name (job 53): first word + second word.
    "gangName": [dict(firstName="青城", secondName="派")],
    # A sender's place shown on an open bubble (GetLocationConf falls back to the first row).
    "location": [dict(id=9999, area1="网络", area2="郑州", area3="郑州电信", longitude="113.75", latitude="34.56", isDefault=1)],
    # Bubbles (job 62) by ActiveType: 1 challenge, 3 gold; the quick replies split on "|".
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
    # A combo skill of the two guide heroes (job 22): attributes 7 and 8, skill 610013 up to quality 25.
    "reinforcement": [dict(ID=1, attrs="7;8", heros="2000;2001", skills="25-610013")],
    # Get-stronger rows (job 30): one of the equipment tab (type 1), one of the hero tab (type 2).
    "Stronger": [dict(index=1, type=1, name="强化装备", tips="装备越强越好", intr="可强化$次"),
                 dict(index=2, type=2, name="侠客升级", tips="侠客越强越好", intr="可升级$次")],
    # Tasks (job 66): the first main task, and an achievement (sub task) to reach level 10; taskGrade "0" = no graded rewards.
    "task": [dict(taskID=1001, taskName="初入江湖", taskType=1, nextTaskID=1002, limitLevel=1, stepType=7, stepParameter="1",
                  rewardItem="1001:1", iconID=1, taskDesition="主线", taskGrade="0"),
             dict(taskID=2001, taskName="小有所成", taskType=2, limitLevel=1, stepType=7, stepParameter="10",
                  rewardItem="1001:5", iconID=1, taskDesition="等级达到10级", taskGrade="0")],
    # The activity calendar (job 68): one all-day activity of the first tab (act_type 1), open from level 0.
    "ActiveTotal": [dict(act_id=101, name="江湖历练", funOpen=0, icon=1, act_type=1, constraint="1-0", open_way="2",
                         open_time="0", timedesc="全天", num=5, rewardIntr="经验", activeness=10)],
    # Activeness rewards of liveness_index 1: four milestones, "itemId-count".
    "Activeness": [dict(index=1, level=1, liveness1=20, reward1="1001-1", liveness2=40, reward2="1001-2",
                        liveness3=60, reward3="1001-3", liveness4=100, reward4="1001-4")],
}

# Rows and layouts of each part, added to the tables above (ROWS.setdefault(table, []).extend([...]),
# LAYOUTS[table] = "...").

# ---- battles and dungeon stages (issue 23) ----


# ---- the world: maps, NPCs, buildings, camp content (issue 20) ----
LAYOUTS["build"] = "id:i name:s32 resId:i type:i interactiveDis:i des:s128 interactiveTime:i continueTime:i index:i"
LAYOUTS["battleField"] = ("name:s32 grade:i belowLevel:i upLevel:i reward:s64 draw_reward:s64 winReward:s64 mapID:i "
                          "rewardFirst:s64 rewardSecond:s64 rewardThird:s64")
# Maps on the city's bundle, each with the city's music: the camp homes (ConfigManager.GetCampMap: processType =
# camp; camp 1 home 137, camp 2 home 136, SceneManager.IsInSelfCampMap), the camp war's battlefields (flow 4, one
# per battleField level bracket), the world boss (flow 8) and the eastern invasion (flow 9); the escort run (flow 5)
# on its own road bundle (MapProcess_5 measures the road by its MeshCollider's mesh).
WORLD_MAP = dict(resId=2000100, lightMapResId=2000100, mapMusic=101002, backToCity=100)
ROWS.setdefault("map", []).extend([
    dict(WORLD_MAP, id=136, processType=2, mapName="武林盟"),
    dict(WORLD_MAP, id=137, processType=1, mapName="恶人谷"),
    dict(WORLD_MAP, id=500, processType=4, mapName="阵营战场"),
    dict(WORLD_MAP, id=501, processType=4, mapName="阵营战场"),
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
    dict(WORLD_NPC, ID=380001, name="江洋大盗", funcType=10, fubenId=10000, actionId=2002),
    dict(WORLD_NPC, ID=303002, name="谷主", camp=1, funcType=9),
    dict(WORLD_NPC, ID=304002, name="盟主", camp=2, funcType=9),
    dict(WORLD_NPC, ID=303003, name="追杀榜", camp=1, funcType=13),
    dict(WORLD_NPC, ID=303004, name="悬赏榜", camp=1, funcType=15),
    dict(WORLD_NPC, ID=303005, name="宴席总管", camp=1, funcType=16),
    dict(WORLD_NPC, ID=304006, name="武林盟卫士", camp=2, funcType=6, actionId=2002),
    dict(WORLD_NPC, ID=304007, name="武林盟护法", camp=2, funcType=6, actionId=2002),
    dict(WORLD_NPC, ID=308001, name="世界BOSS", funcType=29),
    dict(WORLD_NPC, ID=307001, name="东瀛首领", funcType=22),
    dict(WORLD_NPC, ID=307002, name="东瀛精英", funcType=21)])
# The money tree on the city (type 6, the server opens index 0 of map 100) and camp 1's banquet table (type 7).
ROWS.setdefault("build", []).extend([
    dict(id=10010001, name="摇钱树", resId=600001, type=6, interactiveDis=5, index=0),
    dict(id=13710001, name="宴席", resId=600002, type=7, interactiveDis=5)])
# The leader hunt's reward (LeaderHuntPanel shows item 800000's icon).
ROWS.setdefault("item", []).extend([dict(ID=800000, Name="首领令", Type=1, MaxNum=1, Quality=4, UseLevel=1, Icon=800000,
                                         Desc="阵营首领的信物")])
# The camp war's level brackets (CampWarManager.getCanEnterMap): the battlefield and its rewards "item:count/…".
ROWS.setdefault("battleField", []).extend([
    dict(name="初级战场", grade=1, belowLevel=1, upLevel=29, reward="1001:10", draw_reward="1001:20",
         winReward="1001:50", mapID=500),
    dict(name="高级战场", grade=2, belowLevel=30, upLevel=100, reward="1001:20", draw_reward="1001:40",
         winReward="1001:100", mapID=501)])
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
ROWS.setdefault("appOpen", []).extend([dict(id=42, condition="1-10", name="通缉令")])
# Job 66: a main task of talking to the city's old village head (taken from him, handed in to him), and its lines
# (NpcLogPanel: "speaker npc|show|text", "#" between lines, "$" the role's name).
ROWS.setdefault("task", []).extend([
    dict(taskID=1901, taskName="拜见村长", taskType=1, limitLevel=1, stepType=1, stepParameter="0", rewardItem="1001:2",
         iconID=1, taskDesition="主线", taskDescripe="去见老村长", taskGrade="0", getNPCid=300001, setNPCid=300001)])
ROWS.setdefault("taskDialog", []).extend([
    dict(taskID=1901, taskName="拜见村长", launchDialog="300001|1|$，你来了。#300001|1|江湖险恶，先去城里走走吧。",
         submitDialog="300001|1|不错，$，这是给你的。")])



# ---- heroes (issue 19) ----


# ---- equipment and items (issue 19) ----


# ---- activities, shops and notices (issue 21) ----


# ---- guild, guide and tasks (issue 21) ----


# ---- HUD, social and login screens (issue 18) ----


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
