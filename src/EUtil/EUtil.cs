/*
 * Shared game enumerations of int constants with explicit values and no behaviour. Many start with
 * None = -1, which puts 0, the value of any unset field, on the first real member. BuffEffect and
 * TutorialIndex leave 0 unnamed instead. Several enums reuse names or values from others, and a
 * cast keeps the name only where both value and order match. DataType, EOrderType and Language end
 * in a Max equal to the count of members before it.
 */
namespace EUtil
{
    /// <summary>
    /// Values run from 0 to 14 with no gaps, but start and end events for the same content are not
    /// adjacent: NormalDungeonStart is 8 and NormalDungeonEnd is 1.
    /// </summary>
    public enum AchieveType
    {
        AllClear = 0,
        NormalDungeonEnd = 1,
        PieceDungeonEnd = 2,
        DualPvpEnd = 3,
        DailyDungeonEnd = 4,
        BossRaidFriendship = 5,
        CardLevelUp = 6,
        DailyReward = 7,
        NormalDungeonStart = 8,
        PieceDungeonStart = 9,
        DualPvpWin = 10,
        DailyDungeonStart = 11,
        MakeCard = 12,
        WeeklyReward = 13,
        BossRaid = 14
    }

    /// <summary>
    /// Values rise with the length of the period, so numeric comparison follows it; Day is 0 and is
    /// the default.
    /// </summary>
    public enum AssignCategory
    {
        Day = 0,
        Week = 1,
        Month = 2
    }

    /// <summary>
    /// None = -1 leaves Hit at 0, so an unset AttackSubType reads as Hit. Hit to Element (0 to 4)
    /// are the same five suffixes, in the same order, that BuffEffect uses in its Def, Tolerance
    /// and Marking blocks.
    /// </summary>
    public enum AttackSubType
    {
        None = -1,
        Hit = 0,
        Cut = 1,
        Throw = 2,
        Near = 3,
        Element = 4,
        OneTarget = 5,
        RangeTarget = 6,
        Buff = 7,
        Debuff = 8,
        Heal = 9
    }

    /// <summary>
    /// Its members and values 0 to 4 match the first five Offense members one for one, so a cast
    /// from AttackType to Offense keeps the name.
    /// </summary>
    public enum AttackType
    {
        Attack = 0,
        RangeAttack = 1,
        DashAttack = 2,
        BuffAttack = 3,
        DeBuffAttack = 4
    }

    /// <summary>
    /// Hp to Accuracy (0 to 7) match ItemAbility one for one despite spellings such as Defense and
    /// Defence, so a cast between the two keeps the stat; only this enum has None = -1.
    /// </summary>
    public enum AttributeType
    {
        None = -1,
        Hp = 0,
        Attack = 1,
        Defense = 2,
        CriticalPercent = 3,
        CriticalDamage = 4,
        CriticalResist = 5,
        Avoid = 6,
        Accuracy = 7
    }

    public enum BGType
    {
        Black = 0,
        Random = 1,
        Custom = 2
    }

    public enum BannerType
    {
        VIP = 0,
        Avata = 1,
        Etc = 2,
        Gacha = 3,
        Ohoo = 4,
        Star = 5,
        Gold = 6,
        ExtraMode = 7
    }

    /// <summary>
    /// Enum.Parse matches names case-sensitively unless ignoreCase is passed, and capture is lower
    /// case, unlike its neighbours.
    /// </summary>
    public enum BattleBtnMode
    {
        None = 0,
        Battle = 1,
        Buff = 2,
        capture = 3,
        Item = 4
    }

    /// <summary>
    /// Lose is 0, so a default-initialised BattleResult reads as a loss rather than as no result.
    /// </summary>
    public enum BattleResult
    {
        Lose = 0,
        Win = 1,
        Draw = 2
    }

    /// <summary>
    /// Own-side targets take 0 and 1 and rival targets take 2 and 3, so integer division by 2 gives
    /// 0 for My and MyTwo and 1 for Rival and RivalTwo. None (-1) also gives 0, because C# division
    /// truncates toward zero.
    /// </summary>
    public enum BattleTalkTarget
    {
        None = -1,
        My = 0,
        MyTwo = 1,
        Rival = 2,
        RivalTwo = 3
    }

    public enum BattleType
    {
        None = -1,
        AI = 0,
        Dungeon = 1,
        Tournament = 2,
        Pvp = 3,
        GuildBattle = 4,
        BossRaid = 5
    }

    public enum BossRaidState
    {
        None = 0,
        FriendBattle = 1,
        MyBattle = 2,
        Reward = 3
    }

    /// <summary>
    /// Names and values match ItemAddType exactly (None -1, Plus 0, PercentInc 1), so casts between
    /// the two keep the name.
    /// </summary>
    public enum BuffAddType
    {
        None = -1,
        Plus = 0,
        PercentInc = 1
    }

    /// <summary>
    /// None is -1 and effects start at 1, so 0, the default of any BuffEffect field, names no
    /// member: Enum.IsDefined returns false for it and ToString gives "0". After that the values
    /// run without gaps up to 152.
    /// </summary>
    public enum BuffEffect
    {
        None = -1,
        AttackUp = 1,
        DefenseUp = 2,
        CriticalUp = 3,
        Heal = 4,
        Lethargy = 5,
        Silence = 6,
        Concentrate = 7,
        Bloodsucking = 8,
        DeathBlow = 9,
        Reflection = 10,
        GradeDamageInvalidity = 11,
        PerfectShield = 12,
        Aggro = 13,
        AllKillGoldEarningUp = 14,
        /// <summary>
        /// Each block of four lists Fire, Wind, Earth and Water in that order: SkillPowerUp is 15
        /// to 18, MPGain 19 to 22 and ReduceDmg 23 to 26.
        /// </summary>
        FireGather_SkillPowerUp = 15,
        WindGather_SkillPowerUp = 16,
        EarthGather_SkillPowerUp = 17,
        WaterGather_SkillPowerUp = 18,
        Fire_MPGain = 19,
        Wind_MPGain = 20,
        Earth_MPGain = 21,
        Water_MPGain = 22,
        Fire_ReduceDmg = 23,
        Wind_ReduceDmg = 24,
        Earth_ReduceDmg = 25,
        Water_ReduceDmg = 26,
        DeathGather_SkillPowerUp = 27,
        /// <summary>
        /// Def (28 to 32), Tolerance (33 to 37), Utilize_Marking (38 to 42) and Marking (53 to 57)
        /// each follow AttackSubType's order Hit, Cut, Throw, Near, Element. The block start plus
        /// the sub type gives the member: 28 + Near (3) = 31, which is DefNear.
        /// </summary>
        DefHit = 28,
        DefCut = 29,
        DefThrow = 30,
        DefNear = 31,
        DefElement = 32,
        Tolerance_Hit = 33,
        Tolerance_Cut = 34,
        Tolerance_Throw = 35,
        Tolerance_Near = 36,
        Tolerance_Element = 37,
        Utilize_Marking_Hit = 38,
        Utilize_Marking_Cut = 39,
        Utilize_Marking_Throw = 40,
        Utilize_Marking_Near = 41,
        Utilize_Marking_Element = 42,
        Utilize_AttackDown = 43,
        Utilize_DefenseDown = 44,
        Utilize_DodgeDown = 45,
        Utilize_CritDwon = 46,
        Utilize_AccuracyDown = 47,
        Utilize_Bleeding = 48,
        Refine = 49,
        Purify = 50,
        Tolerance_Debuff = 51,
        Immune_Debuff = 52,
        Marking_Hit = 53,
        Marking_Cut = 54,
        Marking_Throw = 55,
        Marking_Near = 56,
        Marking_Element = 57,
        Tolerance_Heal = 58,
        Burn = 59,
        Chilled = 60,
        Poisoned = 61,
        StaticCharge = 62,
        FinalDamageDown = 63,
        Fainting = 64,
        Wild = 65,
        EasyTatget_S = 66,
        EasyTatget_M = 67,
        HitImpact = 68,
        Bleeding = 69,
        Sticky = 70,
        RestrictNear = 71,
        Tolerance_Buff = 72,
        Immune_Buff = 73,
        Despair = 74,
        Accumulated = 75,
        Utilize_Burn = 76,
        Utilize_StaticCharge = 77,
        Utilize_Poisoned = 78,
        Utilize_Chilled = 79,
        Buff_DodUp = 80,
        HitTakeGold = 81,
        DefAll = 82,
        Buff_AccUp = 83,
        Handcuffs = 84,
        TurnMPHPGain = 85,
        /// <summary>
        /// GetFireProperty to GetWaterProperty (86 to 89) keep the order Fire, Wind, Earth, Water,
        /// and GetNoneProperty follows at 90.
        /// </summary>
        GetFireProperty = 86,
        GetWindProperty = 87,
        GetEarthProperty = 88,
        GetWaterProperty = 89,
        GetNoneProperty = 90,
        Tolerance_Burn = 91,
        Tolerance_Chilled = 92,
        Tolerance_Poisoned = 93,
        Tolerance_StaticCharge = 94,
        Sleep = 95,
        Tolerance_HitImpact = 96,
        Leader_Team_HealUp = 97,
        Tolerance_Bleeding = 98,
        CritUp_Per = 99,
        CritDmgUp_Per = 100,
        CritResUp_Per = 101,
        Tolerance_Sleep = 102,
        Tolerance_Fainting = 103,
        MPHalf = 104,
        MPBurn = 105,
        /// <summary>
        /// Passive_ members fill 106 to 146 in one unbroken run, and the members after the run
        /// begin at 147.
        /// </summary>
        Passive_Win = 106,
        Passive_Mong = 107,
        Passive_Cat = 108,
        Passive_Crab = 109,
        Passive_Golem = 110,
        Passive_Stump = 111,
        Passive_Keeper = 112,
        Passive_Stealbi = 113,
        Passive_Wood = 114,
        Passive_TwoSwordsGiant = 115,
        Passive_HalloweenArcher = 116,
        Passive_RushOgre = 117,
        Passive_Beholder = 118,
        Passive_BlackKnight = 119,
        Passive_SoulEagle = 120,
        Passive_IceSpear = 121,
        Passive_Nor = 122,
        Passive_Earthlock = 123,
        Passive_CrazyBeholder = 124,
        Passive_WolfRun = 125,
        Passive_SeniorPriest = 126,
        Passive_CrystalVolcano = 127,
        Passive_Mullock = 128,
        Passive_TwinKnightY = 129,
        Passive_TwinKnightJ = 130,
        Passive_Angelus = 131,
        Passive_FireBerserker = 132,
        Passive_GiantLizard = 133,
        Passive_GhostCap = 134,
        Passive_Scavenger = 135,
        Passive_KnightRyo = 136,
        Passive_Taurus = 137,
        Passive_CastleRook = 138,
        Passive_Molebi = 139,
        Passive_Cattleya = 140,
        Passive_BlackCommander = 141,
        Passive_Valkyrie = 142,
        Passive_BoxDog = 143,
        Passive_LittleMilitia = 144,
        Passive_SporeMon = 145,
        Passive_Pumpkin = 146,
        Buff_DodDown = 147,
        Buff_AccDown = 148,
        AttackDown = 149,
        DefenseDown = 150,
        CriticalDown = 151,
        Darkness_TurnMPGain = 152
    }

    public enum BuffEffectKind
    {
        Buff = 0,
        Debuff = 1,
        Action = 2
    }

    public enum BuffTurnCheckType
    {
        None = 0,
        Turn = 1,
        Immediately = 2
    }

    /// <summary>
    /// PassvieBuff is 0, so an unset BuffType reads as PassvieBuff.
    /// </summary>
    public enum BuffType
    {
        PassvieBuff = 0,
        ActiveBuff = 1
    }

    public enum CSVType
    {
        Text_0 = 0,
        Text_1 = 1,
        Text_UI = 2,
        Text_Buff = 3,
        Text_Error = 4,
        Text_Words = 5
    }

    /// <summary>
    /// Because None takes -1, each EffectN holds N - 1: Effect3 is 2, so the name suffix and the
    /// value differ by one.
    /// </summary>
    public enum CameraEffect
    {
        None = -1,
        Effect1 = 0,
        Effect2 = 1,
        Effect3 = 2,
        Effect4 = 3,
        Effect5 = 4
    }

    public enum ConditionValue
    {
        None = -1,
        Iincrease = 0,
        Dncrease = 1
    }

    /// <summary>
    /// It shares the names Miss, Critical and DisableDamage with MessageType but not their values.
    /// Miss is 0 here and 4 there, and Critical is 3 here and 0 there, so a cast between the two
    /// changes the meaning.
    /// </summary>
    public enum DamageType
    {
        none = -1,
        Miss = 0,
        Common = 1,
        Recovery = 2,
        Critical = 3,
        DisableDamage = 4,
        Buff = 5
    }

    public enum DataLoadType
    {
        Local = 0,
        Web = 1
    }

    /// <summary>
    /// Values 0 to 40 have no gaps and Max is 41, their count, so an int v names a data kind
    /// exactly when 0 &lt;= v &lt; 41.
    /// </summary>
    public enum DataType
    {
        ServerStatus = 0,
        Patch = 1,
        Map = 2,
        Skill = 3,
        MobData = 4,
        MobPropertyPlus = 5,
        EtcData = 6,
        EffectData = 7,
        QuestData = 8,
        NpcData = 9,
        CaptureData = 10,
        TournamentData = 11,
        TrainingEvolutionData = 12,
        TrainingEvolutionConfigData = 13,
        TrainingLevelUpData = 14,
        TrainingProductionData = 15,
        TrainingLevelUpExpData = 16,
        BattlePosAdvantageData = 17,
        TrainingComposeConfigData = 18,
        TrainingTranscendenceData = 19,
        User_LevelUpEXPData = 20,
        MasterData = 21,
        ItemAbilityData = 22,
        ChapterData = 23,
        DungeonData = 24,
        PartyData = 25,
        TutorialData = 26,
        DailyDungeonData = 27,
        PieceDungeonData = 28,
        AchievementData = 29,
        RewardData = 30,
        BattleDungeonHelpItem = 31,
        DuealWeeklyRewardData = 32,
        ProductData = 33,
        ProductPrice = 34,
        DungeonInstalmentData = 35,
        EventBanner = 36,
        QuestMasterReward = 37,
        DailyEventRewardData = 38,
        EventNoticeData = 39,
        ActiveBuffData = 40,
        Max = 41
    }

    public enum DeleteType
    {
        None = 0,
        Sell = 1,
        evolution = 2
    }

    public enum DieState
    {
        None = 0,
        CommonDie = 1,
        Capture = 2
    }

    public enum DungeonType
    {
        None = -1,
        Common = 0,
        Daily = 1,
        Piece = 2
    }

    public enum EMobState
    {
        None = 0,
        Stand = 1,
        Attack = 2,
        Action = 3,
        Skill = 4,
        Defense = 5,
        Move = 6,
        Hit = 7,
        HitDown = 8,
        Die = 9,
        StandUp = 10,
        Call = 11,
        Cheering = 12,
        Win = 13,
        Lose = 14
    }

    /// <summary>
    /// Max = 28 counts the members 0 to 27. The Start forms at 18 to 21 follow the order Dash,
    /// Range, Buff, plain, the same order as DashSkill 13, RangeSkill 15, BuffSkill 16 and Skill
    /// 17.
    /// </summary>
    public enum EOrderType
    {
        None = 0,
        Stand = 1,
        Move = 2,
        DashAttackMove = 3,
        DashSkillMove = 4,
        DashBack = 5,
        Hit = 6,
        HitDown = 7,
        StandUp = 8,
        DashAttack = 9,
        Attack = 10,
        RangeAttack = 11,
        BuffAttack = 12,
        DashSkill = 13,
        DashAction = 14,
        RangeSkill = 15,
        BuffSkill = 16,
        Skill = 17,
        StartDashSkill = 18,
        StartRangeSkill = 19,
        StartBuffSkill = 20,
        StartSkill = 21,
        Die = 22,
        Defense = 23,
        ToolSkill0 = 24,
        ToolSkill1 = 25,
        Win = 26,
        Miss = 27,
        Max = 28
    }

    public enum EffectType
    {
        None = 0,
        Custom = 1,
        Attach = 2,
        AttachF = 3,
        AttachNone = 4
    }

    public enum EventState
    {
        None = -1,
        Victory = 0,
        Failed = 1
    }

    /// <summary>
    /// Values 0 to 11 have no gaps, but Ready members are not always next to their dungeon:
    /// DailyDungeon 4 and DailyDungeonReady 5 are adjacent, while PieceDungeon 3 and
    /// PieceDungeonReady 6 are not.
    /// </summary>
    public enum ExitType
    {
        Village = 0,
        CommonDungeon = 1,
        CommonDungeonReady = 2,
        PieceDungeon = 3,
        DailyDungeon = 4,
        DailyDungeonReady = 5,
        PieceDungeonReady = 6,
        BossRaid = 7,
        GiveupManager = 8,
        GiveupShop = 9,
        GiveupBuffItem = 10,
        Make = 11
    }

    public enum ExtraQuestType
    {
        None = 0,
        Process = 1,
        End = 2
    }

    /// <summary>
    /// Member names are lower case, so Enum.Parse without ignoreCase accepts "local" but not
    /// "Local"; force is 0 and is the default.
    /// </summary>
    public enum FileData
    {
        force = 0,
        local = 1,
        web = 2,
        webImg = 3,
        localImg = 4
    }

    public enum FindUserType
    {
        Friend = 0,
        Battle = 1
    }

    public enum FrinedType
    {
        Friend = 0,
        Request = 1,
        Recommend = 2
    }

    /// <summary>
    /// None = -1 leaves OutGame at 0, and each Ready state comes one after its mode: Run 1 and
    /// RunReady 2, Battle 3 and BattleReady 4.
    /// </summary>
    public enum GameMode
    {
        None = -1,
        OutGame = 0,
        Run = 1,
        RunReady = 2,
        Battle = 3,
        BattleReady = 4
    }

    public enum GetGuildListType
    {
        None = 0,
        Recommend = 1,
        Refresh = 2,
        Reserch = 3,
        Ranking = 4
    }

    public enum GetGuildType
    {
        None = 0,
        My = 1,
        Other = 2
    }

    public enum GuildBattleReward
    {
        None = 0,
        Hero = 1,
        Item = 2
    }

    public enum HeroBookCheckType
    {
        None = -1,
        Index = 0,
        Reward = 1,
        MaxLevel = 2,
        New = 3
    }

    /// <summary>
    /// There is no None member, so HP at 0 is the default; the values match AttributeType one for
    /// one.
    /// </summary>
    public enum ItemAbility
    {
        HP = 0,
        Attack = 1,
        Defence = 2,
        CriPercent = 3,
        CriDamage = 4,
        CriResist = 5,
        Avoid = 6,
        Accuracy = 7
    }

    public enum ItemAddType
    {
        None = -1,
        Plus = 0,
        PercentInc = 1
    }

    public enum ItemCategory
    {
        None = -1,
        AttackRune = 0,
        DefenceRune = 1,
        HPRune = 2,
        CriRune = 3
    }

    /// <summary>
    /// Ratings rise with their value from Normal 0 to Legend 3, so numeric comparison orders them.
    /// </summary>
    public enum ItemRating
    {
        Normal = 0,
        Magic = 1,
        Rare = 2,
        Legend = 3
    }

    public enum KickOut
    {
        None = 0,
        AdministratorKick = 1,
        DuplicateLogin = 2
    }

    /// <summary>
    /// None takes 0 and the languages take 1 to 16; Max = 17 counts every member before it, None
    /// included.
    /// </summary>
    public enum Language
    {
        None = 0,
        Korean = 1,
        English = 2,
        Japanese = 3,
        Chinese = 4,
        Chinese_TW = 5,
        Spanish = 6,
        Russian = 7,
        Portuguese = 8,
        German = 9,
        French = 10,
        Italian = 11,
        Thai = 12,
        Indonesian = 13,
        Vietnamese = 14,
        Turkish = 15,
        India = 16,
        Max = 17
    }

    public enum MagneticEffectType
    {
        None = 0,
        SkillPoint = 1,
        HPPoint = 2
    }

    /// <summary>
    /// Gold 0 and Ohoo 1 share their values with MoneyType and RewardType, because None = -1 keeps
    /// 0 free for Gold.
    /// </summary>
    public enum MailGiftType
    {
        None = -1,
        Gold = 0,
        Ohoo = 1,
        Item = 2,
        Card = 3
    }

    public enum MailPostType
    {
        FriendShipPoint = 0,
        Random = 1,
        Gift = 2,
        Notice = 3
    }

    /// <summary>
    /// FriendShipPoint is 0 both here and in MailPostType, but Notice is 6 here and 3 there, so a
    /// cast between the two does not keep the name for Notice.
    /// </summary>
    public enum MailTitleType
    {
        None = -1,
        FriendShipPoint = 0,
        AdminReward = 1,
        AttendEvent = 2,
        ContactEvent = 3,
        RaidReward = 4,
        Event = 5,
        Notice = 6,
        Monthly = 7,
        ShopBuy = 8
    }

    public enum MainUIMode
    {
        None = -1,
        Main = 0,
        TopMenu = 1
    }

    public enum MapType
    {
        Scene = 0,
        LobbyLoading = 1,
        LobbyLogin = 2,
        LobbyNickName = 3,
        LobbyGuildBattle = 4,
        LobbyMain = 5,
        Opening = 6,
        BattleZone = 7,
        Village = 8,
        BossRaid = 9
    }

    public enum MarketType
    {
        None = -1,
        AppStore = 0,
        PlayStore = 1
    }

    public enum MessageType
    {
        none = -1,
        Critical = 0,
        AddHP = 1,
        Die = 2,
        Buff = 3,
        Miss = 4,
        DisableDamage = 5
    }

    public enum MobCondition
    {
        None = -1,
        HP = 0
    }

    public enum MobMainType
    {
        None = -1,
        Attack = 0,
        Defense = 1,
        Multiple = 2,
        Support = 3
    }

    /// <summary>
    /// None -1 and Free 0 come before the elements, which run Water, Fire, Wind, Earth.
    /// BuffEffect's blocks use Fire, Wind, Earth, Water, so a MobProperty value does not line up
    /// with offsets into those blocks.
    /// </summary>
    public enum MobProperty
    {
        None = -1,
        Free = 0,
        Water = 1,
        Fire = 2,
        Wind = 3,
        Earth = 4
    }

    public enum MobSubType
    {
        None = -1,
        Human = 0,
        Animal = 1,
        Nature = 2,
        Darkness = 3,
        Heaven = 4
    }

    /// <summary>
    /// Gold 0 and Ohoo 1 match RewardType. RaidCoin 3 and DuelCoin 4 differ from RewardType's 108
    /// and 106 and from ShopTab's 7 and 6, where the two also swap order.
    /// </summary>
    public enum MoneyType
    {
        Gold = 0,
        Ohoo = 1,
        FriendShipPoint = 2,
        RaidCoin = 3,
        DuelCoin = 4,
        Cash = 5
    }

    public enum NoticeType
    {
        None = -1,
        Notice = 0,
        Event = 1
    }

    /// <summary>
    /// Values 0 to 4 match AttackType, and 5 to 9 are the skill forms in the same order, so a skill
    /// value is its attack value plus 5: RangeAttack 1 pairs with RangeSkill 6. Defense stands
    /// alone at 10.
    /// </summary>
    public enum Offense
    {
        None = -1,
        Attack = 0,
        RangeAttack = 1,
        DashAttack = 2,
        BuffAttack = 3,
        DeBuffAttack = 4,
        Skill = 5,
        RangeSkill = 6,
        DashSkill = 7,
        BuffSkill = 8,
        DeBuffSkill = 9,
        Defense = 10
    }

    public enum PlayerType
    {
        None = -1,
        Player = 0,
        Rival = 1
    }

    public enum PopType
    {
        None = 0,
        Decide = 1,
        YesNo = 2
    }

    public enum PopupID
    {
        None = 0,
        Common = 1,
        Exit = 2,
        Login = 3,
        NickName = 4,
        Clear = 5,
        LeaderChange = 6,
        SlotChange = 7,
        SlotReset = 8,
        SlotOneDelete = 9,
        sellhero = 10,
        Version = 11,
        GoldApply = 12,
        Quest = 13,
        Tournament = 14,
        Event = 15,
        BattleSlotCheck = 16,
        Capture = 17,
        ComposeNoneSlot = 18,
        NoneGold = 19,
        NetworkError = 20,
        Levelup = 21,
        GuildJoin = 22,
        GuildInfo = 23,
        GuildCreate = 24,
        GuildMgr = 25,
        ActionPoint = 26,
        SellItem = 27,
        EquipItem = 28,
        SelectItem = 29,
        MailList = 30,
        PvpEnterRoom = 31,
        PvpResult = 32,
        DungeonIn = 33,
        BossAttack = 34,
        DungeonOpen = 35,
        PieceDungeon = 36,
        MakeCard = 37,
        DungeonCount = 38,
        FaceBook = 39,
        Shop = 40,
        Manufacture = 41,
        BossRaid = 42,
        Mail = 43,
        HeroBook = 44,
        Game = 45
    }

    public enum PvpActionType
    {
        None = -1,
        Attack = 0,
        Skill1 = 1,
        Skill2 = 2,
        Defense = 3,
        NextTurn = 4,
        RunAway = 5,
        Die = 6
    }

    /// <summary>
    /// None = -1 leaves AI at 0, and the order AI, Real, Friend matches ReqUserInfoType's 2 to 4.
    /// </summary>
    public enum PvpMode
    {
        None = -1,
        AI = 0,
        Real = 1,
        Friend = 2
    }

    /// <summary>
    /// Stones 2 to 6 follow the order of RewardType's 201 to 205 (Blue, Red, Orange, Green, Gray),
    /// so adding 199 converts one to the other: BlueEvolutionStone 2 + 199 = 201,
    /// EvolutionStoneBlue.
    /// </summary>
    public enum QuestReward
    {
        None = -1,
        Gold = 0,
        Ohoo = 1,
        BlueEvolutionStone = 2,
        RedEvolutionStone = 3,
        OrangeEvolutionStone = 4,
        GreenEvolutionStone = 5,
        GrayEvolutionStone = 6,
        ActionPoint = 7,
        JoinPoint = 8,
        ClearTicket = 9
    }

    /// <summary>
    /// None takes 0 here, which shifts Gold and Ohoo to 1 and 2, while QuestReward, RewardType and
    /// MoneyType use 0 and 1. A cast between this enum and those does not keep the name.
    /// </summary>
    public enum QuestRewardType
    {
        None = 0,
        Gold = 1,
        Ohoo = 2,
        Item = 3,
        Hero = 4
    }

    public enum RandomBoxEffectType
    {
        None = 0,
        MailBox = 1,
        Shop = 2
    }

    public enum RangeEffectType
    {
        None = 0,
        Projectile = 1,
        Line = 2,
        End = 3
    }

    /// <summary>
    /// The members at 2, 3 and 4 follow PvpMode's order, so subtracting 2 gives the PvpMode value:
    /// RealPvpBattleInfo 3 - 2 = 1, which is Real.
    /// </summary>
    public enum ReqUserInfoType
    {
        UserInfo = 0,
        GuildBattleInfo = 1,
        AIPvpBattleInfo = 2,
        RealPvpBattleInfo = 3,
        FriendPvpBattleInfo = 4
    }

    public enum RewardReceiveType
    {
        None = 0,
        Mail = 1
    }

    /// <summary>
    /// Values sit in bands: 0 and 1, then 101 to 108, 201 to 205, single members at 301, 401, 501
    /// and 601, then 1001 to 1201, and gacha kinds from 8100. An int between bands names no member.
    /// </summary>
    public enum RewardType
    {
        None = -1,
        Gold = 0,
        Ohoo = 1,
        Exp = 101,
        ActionPoint = 102,
        FriendshipPoint = 103,
        ReputationPoint = 104,
        ClearTicket = 105,
        DuelCoin = 106,
        DuelScore = 107,
        RaidCoin = 108,
        EvolutionStoneBlue = 201,
        EvolutionStoneRed = 202,
        EvolutionStoneOrange = 203,
        EvolutionStoneGreen = 204,
        EvolutionStoneGray = 205,
        Card = 301,
        CardPiece = 401,
        Sticker = 501,
        Master = 601,
        PackageItem = 1001,
        CardPackageItem1_3 = 1002,
        CardPackageItem2_4 = 1003,
        NickChange = 1101,
        MonthlyOhoo = 1201,
        /// <summary>
        /// Gacha kinds group by hundreds: card kinds at 8100 to 8113, EvolutionStoneGachya at 8200,
        /// sticker kinds at 8300 to 8309, and then 8400, 8500 and 8600.
        /// </summary>
        CardGachya_Rate1 = 8100,
        CardGachya_Rate2 = 8101,
        CardGachya_Rate3 = 8102,
        CardGachya_Rate4 = 8103,
        CardGachya_Rate5 = 8104,
        CardGachya_Rate1_3 = 8105,
        CardGachya_Rate2_4 = 8106,
        CardGachya_Fire = 8107,
        CardGachya_Water = 8108,
        CardGachya_Earth = 8109,
        CardGachya_Wind = 8110,
        CardGachya_Free = 8111,
        CardGachya_Rate2_3 = 8112,
        CardGachya_Rate3_4 = 8113,
        EvolutionStoneGachya = 8200,
        StickerGachya_Rate3 = 8300,
        StickerGachya_Rate4 = 8301,
        StickerGachya_Rate5 = 8302,
        StickerGachya_Rate6 = 8303,
        StickerGachya_Rate3_5 = 8304,
        StickerGachya_Rate4_6 = 8305,
        StickerGachya_Strong = 8306,
        StickerGachya_Hardy = 8307,
        StickerGachya_Vitality = 8308,
        StickerGachya_Chance = 8309,
        RandomGachya = 8400,
        PieceGachya = 8500,
        CardPieceGachya = 8600
    }

    public enum RewardUsedPlace
    {
        Quest = 0,
        NormalDungeon = 1,
        DailyDungeon = 2,
        BossRaid = 3,
        PieceDungeon = 4,
        Pvp = 5,
        GuildBattle = 6,
        GuildSeason = 7,
        Achievement = 8
    }

    public enum RoundType
    {
        None = -1,
        Hero = 0,
        Rival = 1,
        All = 2
    }

    public enum SDKType
    {
        None = 0,
        GooglePlus = 1,
        GameCenter = 2,
        Guest = 3
    }

    public enum ShopTab
    {
        None = -1,
        Recommend = 0,
        Package = 1,
        RandomBox = 2,
        Charge = 3,
        Ohoo = 4,
        Function = 5,
        DuelCoin = 6,
        RaidCoin = 7
    }

    /// <summary>
    /// Each value equals the count in its name: None 0, OneFull 1, TwoFull 2.
    /// </summary>
    public enum SkillFireLevel
    {
        None = 0,
        OneFull = 1,
        TwoFull = 2
    }

    /// <summary>
    /// None takes 0, so SkillNN holds NN + 1: Skill00 is 1 and Skill01 is 2.
    /// </summary>
    public enum SkillModeType
    {
        None = 0,
        Skill00 = 1,
        Skill01 = 2
    }

    /// <summary>
    /// Defender is 0, so an unset SlotPositionType reads as Defender.
    /// </summary>
    public enum SlotPositionType
    {
        Defender = 0,
        Attacker = 1
    }

    public enum TalkType
    {
        None = -1,
        Start = 0,
        Yes = 1,
        No = 2,
        Failed = 3
    }

    public enum TargetType
    {
        None = 0,
        EnemyTarget = 1,
        EnemyRandom = 2,
        FriendRandom = 3,
        My = 4,
        MinHpInFriend = 5,
        NotIncludeMeInFriend = 6,
        TargetNearEnemy = 7
    }

    public enum TextColorType
    {
        None = -1,
        Green = 0,
        Red = 1,
        Gray = 2,
        White = 3,
        Yellow = 4,
        Black = 5,
        Purple = 6,
        Blue = 7
    }

    /// <summary>
    /// As in BuffEffect, None is -1 and tutorials start at 1, so 0, the default, names no member;
    /// after that the values run from 1 to 13 without gaps.
    /// </summary>
    public enum TutorialIndex
    {
        None = -1,
        Battle = 1,
        Exploration = 2,
        Deck = 3,
        Traning = 4,
        FriendAdd = 5,
        PVP = 6,
        BossRaidOne = 7,
        BossRaidTwo = 8,
        BossRaidThree = 9,
        Day = 10,
        Season = 11,
        Other = 12,
        Starter = 13
    }

    public enum TutorialType
    {
        None = 0,
        Dialog = 1,
        Function = 2
    }

    public enum UIMode
    {
        None = -1,
        Laoding = 0,
        Login = 1,
        NickName = 2,
        Main = 3,
        Guild = 4,
        Village = 5,
        Battle = 6,
        Friend = 7
    }

    public enum ZoneType
    {
        None = -1,
        Dungeon = 0,
        Village = 1,
        Event = 2,
        BossDungeon = 3
    }
}
