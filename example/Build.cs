// Small shared helpers for the scene builders: objects, components with their inspector values,
// UI pieces, placeholder art, the player and the managers kept across scenes.
// In a class that has its own Build method, reach these as global::Build.X or through `using B = Build;`.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Weapons;

public static class Build
{
    // A new object, optionally under a parent, tagged, and inactive.
    public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    // Adds a component and sets its fields (the Inspector's part).
    public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    // A new object carrying one component.
    public static T New<T>(string name, Transform parent, Action<T> set = null, string tag = null, bool active = true) where T : Component
        => Obj(name, parent, tag, active).Add(set);

    // Placeholder art: plain named objects.
    public static Sprite Spr(string name) => new Sprite(name);
    public static Sprite[] Sprs(params string[] names) => names.Select(n => new Sprite(n)).ToArray();
    public static Mesh Mesh(string name) => new Mesh(name);
    public static Material Mat(string name) => new Material(name);
    public static AudioClip Clip(string name) => new AudioClip(name);

    // UI pieces.
    public static Text Text(string name, Transform parent, string text = "", string tag = null, bool active = true)
        => New<Text>(name, parent, t => t.text = text, tag, active);
    public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "", string tag = null)
        => New<TextMeshProUGUI>(name, parent, t => t.text = text, tag);
    public static Image Image(string name, Transform parent, string sprite = null, bool active = true)
        => New<Image>(name, parent, i => i.sprite = sprite == null ? null : Spr(sprite), null, active);
    // A button with its picture and label; onClick is what the Inspector wires to it.
    public static Button Button(string name, Transform parent, Action onClick = null, string label = null, bool active = true)
    {
        var go = Obj(name, parent, null, active);
        go.Add<Image>(i => i.sprite = Spr(name));
        if (label != null) Text("Label", go.transform, label);
        var b = go.Add<Button>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    // An animator with its controller.
    public static Animator Anim(this GameObject go, RuntimeAnimatorController controller)
        => go.Add<Animator>(a => a.runtimeAnimatorController = controller);

    // Enum helpers for data in enum order.
    public static T[] ForEach<E, T>(Func<E, int, T> make) where E : Enum
        => ((E[])Enum.GetValues(typeof(E))).Select((e, i) => make(e, i)).ToArray();

    // The player's monster: tag "Player", body parts and weapon as tagged children.
    public static Player Player(Transform parent)
    {
        var go = Obj("Player", parent, "Player");
        go.Add<Rigidbody>();
        go.Add<CapsuleCollider>(c => { c.radius = 1f; c.height = 2f; });
        go.Anim(new RuntimeAnimatorController());
        foreach (var part in new[] { "Body", "ForeLimbs", "HindLimbs", "Misc" })
            New<SkinnedMeshRenderer>(part, go.transform, null, "Skin_" + part);
        New<Weapon>("Weapon", go.transform, null, "Weapon").gameObject.Add<SkinnedMeshRenderer>();
        StatusBar(go.transform);
        return go.Add<Player>();
    }

    // The bar over a monster (found among the monster's children): health fill, nickname, icon.
    public static MonsterStatusBar StatusBar(Transform parent)
    {
        var go = Obj("StatusBar", parent);
        New<SpriteRenderer>("HealthFill", go.transform, r => r.sprite = Spr("HealthFill"), "StatusBar_HealthFill").gameObject.Add<FillSpriteRenderer>();
        New<TextMesh>("Name", go.transform, null, "StatusBar_Name");
        New<SpriteRenderer>("Icon", go.transform, r => r.sprite = Spr("LevelIcon"), "StatusBar_Icon");
        return go.Add<MonsterStatusBar>();
    }

    // Managers: each on its own object, as the ones that survive a scene load destroy their
    // duplicates with their object. Called by both scene builders, after Build.Player: objects start
    // in creation order, and AchievementsDelivery's Start reads the player's data.
    public static void Managers()
    {
        New<AudioManager>("AudioManager", null, a =>
        {
            foreach (var f in typeof(AudioManager).GetFields())
                if (f.FieldType == typeof(AudioClip)) f.SetValue(a, Clip(f.Name));
            a.MonsterAttack = new[] { Clip("MonsterAttack1"), Clip("MonsterAttack2") };
            a.RandomMonsterSounds = new[] { Clip("MonsterSound1"), Clip("MonsterSound2") };
            a.WeaponFire = ForEach<WeaponsManager.eType, AudioClip>((t, i) => Clip("Fire_" + t));
            a.sourceBackground = New<AudioSource>("Music", a.transform, s => s.loop = true);
            a.sourceSound = New<AudioSource>("Sound", a.transform);
        });
        New<Analytics>("Analytics", null);
        New<RemoteSettingsMonster>("RemoteSettingsMonster", null);
        New<GameMode>("GameMode", null);
        New<WeaponsManager>("WeaponsManager", null, w => w.Guns = ForEach<WeaponsManager.eType, WeaponEntity>((t, i) => new WeaponEntity
        {
            Type = t,
            Mesh = Enumerable.Range(0, 3).Select(v => Mesh(t + "_" + v)).ToArray(),
            Sprite = Enumerable.Range(0, 3).Select(v => Spr(t + "_" + v)).ToArray(),
        }).ToList());
        New<PrefabsAbilities>("PrefabsAbilities", null, p => p.PoolAbilitiesData = ForEach<Abilities.eType, AbilitiesElement>((t, i) =>
            new AbilitiesElement { Type = t, CostDNA = new[] { 500, 1500, 3000, 5000, 8000 }[i % 5], Icon = Spr("Ability_" + t) }).ToList());
        New<LootboxManager>("LootboxManager", null, l =>
        {
            l.meshLootbox = ForEach<LootboxManager.eType, Mesh>((t, i) => Mesh("Lootbox_" + t));
            l.sprLootbox = ForEach<LootboxManager.eType, Sprite>((t, i) => Spr("Lootbox_" + t));
            l.sprPrizeIcon = Sprs("DNAIcon", "LVLIcon");
            l.sprPrizeBackground = Sprs("CardDNA", "CardLVLPoints", "CardSkin", "CardWeapon");
            l.sprEmpty = Spr("LootboxEmpty");
        });
        New<EnemyForms>("EnemyForms", null);
        New<EnemyWeapons>("EnemyWeapons", null);
        New<AdsManager>("AdsManager", null);
        New<DailyRewardController>("DailyRewardController", null);
        // The achievement list and, on the same kept object, the code that hands achievements out.
        New<AchievementsManager>("AchievementsManager", null, m => m.Achievements = ForEach<Achievement.eType, Achievement>((t, i) =>
        {
            var d = Achievs.TryGetValue(t.ToString(), out var v) ? v : ("Reach %value%", new[] { 1, 10, 100 });
            return new Achievement { Name = t, Description = d.Item1, LevelValue = d.Item2.ToList(), MaximumValue = d.Item2.Last(), Icon = Spr("Achiev_" + t) };
        }).ToList()).gameObject.Add<AchievementsDelivery>();
        // Skin catalogue in GameConstants' counts (prices and stats come from the remote settings).
        New<PrefabsMonsterSkin>("PrefabsMonsterSkin", null, p =>
        {
            p.AlphaAndMisc = new[] { Mat("Alpha"), Mat("Misc") };
            p.Skin = Enumerable.Range(0, GameConstants.FORM_COUNT_CATEGORIES).Select(c => new PrefabsMonsterSkin.SkinCategoryEntry
            {
                TypeElement = Enumerable.Range(0, GameConstants.FORM_COUNT_TYPES_IN_CATEGORY).Select(t => new PrefabsMonsterSkin.SkinTypeEntry
                {
                    ForeLimbs = Parts(MonsterSkin.eSkinElement.ForeLimbs, c, t),
                    Body = Parts(MonsterSkin.eSkinElement.Body, c, t),
                    HindLimbs = Parts(MonsterSkin.eSkinElement.HindLimbs, c, t),
                    Misc = Parts(MonsterSkin.eSkinElement.Misc, c, t),
                }).ToArray()
            }).ToArray();
        });
    }

    static MonsterSkinElement[] Parts(MonsterSkin.eSkinElement part, int c, int t)
        => Enumerable.Range(0, GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE).Select(i =>
        {
            string n = $"{part}_{(MonsterSkin.eSkinCategory)c}_{(MonsterSkin.eSkinType)t}_{i}";
            return new MonsterSkinElement
            {
                PartType = part, Category = (MonsterSkin.eSkinCategory)c, Type = (MonsterSkin.eSkinType)t, Identifier = i,
                Icon = Spr(n), Mesh = Mesh(n), Material = Mat(n),
            };
        }).ToArray();

    // Achievements: description and level thresholds, from the comments of AchievementsDelivery.
    static readonly Dictionary<string, (string, int[])> Achievs = new Dictionary<string, (string, int[])>
    {
        ["Follower"] = ("Play %value% days in a row", new[] { 2, 3, 7, 14, 30 }),
        ["Exterminator"] = ("Kill %value% monsters", new[] { 1, 10, 100, 500, 1000 }),
        ["Goliath"] = ("Defeat a monster %value% levels below you", new[] { 1, 2, 3, 4, 5 }),
        ["David"] = ("Defeat a monster %value% levels above you", new[] { 1, 2, 3, 4, 5 }),
        ["Executor"] = ("Complete %value% quests", new[] { 1, 21, 41, 101 }),
        ["Devourer"] = ("Eat %value% food", new[] { 1, 21, 401 }),
        ["Victim_of_firework"] = ("Be eaten by the sand worm", new[] { 1 }),
        ["Fan"] = ("Make %value% purchases", new[] { 1, 5 }),
        ["Monstercrafter"] = ("Buy %value%% of the monster parts", new[] { 10, 25, 50, 75, 100 }),
        ["Watcher"] = ("Watch %value% videos", new[] { 1, 5, 20 }),
        ["Virtuoso"] = ("Use your ability %value% times", new[] { 1, 5, 20 }),
        ["Mason"] = ("Take a buff from a rock", new[] { 1 }),
        ["Rambler"] = ("Walk %value% m", new[] { 100, 1000, 10000 }),
        ["Treasure_hunter"] = ("Open %value% chests", new[] { 1, 5, 11 }),
        ["Masochist"] = ("Lose %value% health", new[] { 1000, 100000, 1500000 }),
        ["Sadist"] = ("Deal %value% damage", new[] { 1000, 5000, 20000 }),
        ["Undying"] = ("Respawn %value% times", new[] { 1, 3, 9 }),
        ["Trader"] = ("Get %value% DNA by exchange", new[] { 1000, 10000, 100000 }),
        ["Sprinter"] = ("Improve speed %value% times", new[] { 1, 5, 10 }),
        ["Athlete"] = ("Improve health %value% times", new[] { 1, 5, 10 }),
        ["Wrestler"] = ("Improve damage %value% times", new[] { 1, 5, 10 }),
        ["Socializer"] = ("Visit our Facebook page", new[] { 1 }),
        ["Critic"] = ("Rate the game", new[] { 1 }),
    };
}
