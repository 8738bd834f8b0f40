// The scene "Game" (index 1), loaded by name from the menu: maps, spawn points, the player, food, traps,
// the quest platforms, the camera, the satellite, the bot and worm templates GameManager copies, walking
// food, effects and the round's managers. Placeholder art only.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using B = Build;

public static class GameScene
{
    public static void Build()
    {
        B.Managers();

        // Templates (Unity's prefabs): active objects under a hidden root; GameManager and FoodManager copy them.
        var prefabs = B.Obj("Prefabs", null, null, false).transform;

        // Three maps of GameConstants' field sizes, centred on the origin; MapManager keeps one active. The spawn
        // points stand in a row behind the see-through obstacle (see "Obstacle" below).
        var maps = new GameObject[GameConstants.fieldWidth.Length];
        for (int m = 0; m < maps.Length; m++)
        {
            float w = GameConstants.fieldWidth[m], h = GameConstants.fieldHeight[m];
            var map = maps[m] = B.Obj("Map" + m);
            Box("Ground", map.transform, new Vector3(0, -0.5f, 0), new Vector3(w, 1, h));
            var borders = new[] { (0f, h / 2, w, 1f), (0f, -h / 2, w, 1f), (w / 2, 0f, 1f, h), (-w / 2, 0f, 1f, h) };
            for (int i = 0; i < borders.Length; i++)
                Box("Border" + i, map.transform, new Vector3(borders[i].Item1, 1, borders[i].Item2), new Vector3(borders[i].Item3, 2, borders[i].Item4), "LevelBorder");
            for (int i = 0; i < 10; i++)
                At(B.Obj("Spawn" + i, map.transform, "SpawnPoint"), -45 + 10 * i, 0, 26);
        }
        B.New<MapManager>("MapManager", null, mm => mm.GameMap = maps);

        // The player with its arrow; the popup of level points and DNA.
        var player = B.Player(null);
        B.Obj("ShootingArrow", player.transform, "ShootingArrow").Add<SpriteRenderer>(r => r.sprite = B.Spr("ShootingArrow"));
        var popup = B.Obj("VisualCurrency", null, "VisualCurrency");
        popup.Add<PopupVisualCurrency>(p => p.objCurrencyIcons = B.ForEach<Currency.eCurrency, GameObject>((c, i) =>
            B.New<SpriteRenderer>("Icon" + c, popup.transform, r => r.sprite = B.Spr(c + "Icon"), null, false).gameObject));

        // The camera above and behind the player; an obstacle it sees through (tag TransperentObstacle) stands
        // between it and every spawn point: hidden from the start, back once the player walks ~3 units north.
        B.Obj("Camera", null, "MainCamera").Add<Camera>().gameObject.Add<CameraController>(c =>
        {
            c.cameraDistance = -12;
            c.MainMaterial = new[] { B.Mat("Obstacle"), B.Mat("Obstacle_Transperent") };
            At(c.gameObject, 0, 20, 14);
        });
        Box("Obstacle", null, new Vector3(0, 6, 20), new Vector3(110, 12, 2), "TransperentObstacle").Look("Obstacle");

        // Food: the standard food template, its meshes, the monster remains pool (Inspector's poolFood) and
        // the containers FoodManager finds by tag.
        var food = B.Obj("Food", null, "FoodContainer").transform;
        B.Obj("Cemetery", null, "CemeteryFoodContainer");
        var meshes = Enumerable.Range(0, 3).Select(i => B.New<MeshFilter>("FoodMesh" + i, prefabs, f => f.sharedMesh = B.Mesh("Food_" + i))).ToArray();
        B.New<FoodManager>("FoodManager", null, fm =>
        {
            fm.FoodPrefab = FoodObj("Food", prefabs, FoodManager.fType.Standart, 1).gameObject;
            fm.poolMeshStandartFood = meshes;
            fm.poolFood = Enumerable.Range(0, 5).Select(i => FoodObj("Remains" + i, food, FoodManager.fType.MonsterRemains, 10)).ToList();
            foreach (var f in fm.poolFood) f.gameObject.Add<MoveObjectOnArc>();
        });

        // Traps, children of TrapsManager: the buff rock, the death ball, two cemetery zones.
        var traps = B.New<TrapsManager>("Traps", null).transform;
        var rock = B.Obj("BuffRock", traps).Look("BuffRock");
        rock.Add<CapsuleCollider>(c => { c.radius = 1.5f; c.height = 3; });
        rock.Add<TrapBuffRock>();
        B.New<ParticleSystem>("Particle", rock.transform, null, "Trap_BuffRockParticle");
        var ball = B.Obj("DeathBall", traps).Look("DeathBall");
        At(ball, 40, 1, 40);
        ball.Add<SphereCollider>(c => c.radius = 1);
        ball.Add<TrapDeathBall>(t => t._Direction = new Vector3(1, 0, 0.5f));
        for (int i = 0; i < 2; i++)
            Box("Cemetery" + i, traps, new Vector3(-40 + 80 * i, 0, -40), new Vector3(12, 1, 12), null, true).Add<TrapDebuffDamage>();

        // Quest chain: three first platforms, four stage platforms, the arrow pointing at the current one.
        B.New<PlayerQuest>("Quest", null, q =>
        {
            q.PlayerArrow = B.New<SpriteRenderer>("Arrow", q.transform, r => r.sprite = B.Spr("QuestArrow"), null, false).gameObject;
            q.PoolFirstPlatforms = Enumerable.Range(0, 3).Select(i => Platform("First" + i, q.transform)).ToArray();
            q.PoolQuestPlatforms = Enumerable.Range(1, 4).Select(i => Platform("Stage" + i, q.transform)).ToArray();
        });

        // The satellite beside the player and its catalogue.
        B.New<Satellites.PrefabsSatellites>("PrefabsSatellites", null, p => p.PoolSatellitesData =
            B.ForEach<Satellites.eType, Satellites.SatteliteElement>((t, i) => new Satellites.SatteliteElement { Mesh = B.Mesh("Satellite_" + t) }));
        var sat = B.Obj("Satellite");
        sat.Anim(new RuntimeAnimatorController().Trigger("Attack", "Attack").State("Attack", "Idle"));
        sat.Add<Satellites.FindObjectsInArea>();
        sat.Add<Satellites.Handler>();
        B.New<SkinnedMeshRenderer>("Body", sat.transform, null, "Skin_Body");

        // Walking food, killed by the death ball.
        var walking = B.Obj("WalkingFood").transform;
        Box("Slider", walking, new Vector3(-30, 0.5f, 10), Vector3.one, "Slider").Look("Slider").Add<WalkingFood.Slider>();
        Box("Runner", walking, new Vector3(-20, 0.5f, 10), Vector3.one, "Runner").Look("Runner").Add<WalkingFood.Runner>();
        Box("Beetle", walking, new Vector3(-10, 0.5f, 10), Vector3.one, "Beetle").Look("Beetle").Add<WalkingFood.Beetle>();

        // Effects replayed where needed: eating, and one per EffectsManager.eType.
        B.New<EffectsManager>("Effects", null, e =>
        {
            e.EatFoodEffect = B.New<ParticleSystem>("EatFood", e.transform);
            e.Effects = B.ForEach<EffectsManager.eType, ParticleSystem>((t, i) => B.New<ParticleSystem>(t.ToString(), e.transform));
        });

        // The round-end panel: its message and the way back to the menu.
        var canvas = B.New<Canvas>("Canvas", null).transform;
        var endPanel = B.Obj("EndRound", canvas, null, false);
        var endText = B.Text("Message", endPanel.transform);
        // The ability button: runs the player's selected ability.
        var ability = B.Button("Ability", canvas, null, "ABILITY");
        ability.onClick.AddListener(ability.gameObject.Add<AbilityButton>().ClickOnUseAbility);

        // Created last, so its Start (the round start) runs after everyone else's.
        var gmObj = B.Obj("GameManager");
        var gm = gmObj.Add<GameManager>(g =>
        {
            g.EnemyPrefab = Enemy(prefabs);
            g.WormPrefab = Box("Worm", prefabs, Vector3.zero, new Vector3(2, 4, 2), null, true).Look("Worm");
            g.WormPrefab.Add<SandWorm>();
            g.EndRoundPanel = endPanel;
            g.txtEndRound = endText;
        });
        B.Button("Back", endPanel.transform, gm.BackToMenu, "MENU");
        gmObj.Add<GameModeManager>();
        gmObj.Add<RemoteSettingHelper>();
    }

    // The bot GameManager copies: tag Enemy, its brain and agent, skin parts, weapon and status bar.
    static GameObject Enemy(Transform parent)
    {
        var go = B.Obj("Enemy", parent, "Enemy");
        go.Add<CapsuleCollider>(c => { c.radius = 1f; c.height = 2f; });
        go.Anim(new RuntimeAnimatorController());
        go.Add<NavMeshAgent>();
        foreach (var part in new[] { "Body", "ForeLimbs", "HindLimbs", "Misc" })
            B.New<SkinnedMeshRenderer>(part, go.transform, null, "Skin_" + part);
        B.New<Weapons.Weapon>("Weapon", go.transform, null, "Weapon").gameObject.Add<SkinnedMeshRenderer>();
        B.StatusBar(go.transform).GetComponentInChildren<TextMesh>(true).text = "Bot";
        go.Add<Enemy>();
        go.Add<SporeAI.Handler>();
        return go;
    }

    static Food FoodObj(string name, Transform parent, FoodManager.fType type, int dna)
    {
        var go = B.Obj(name, parent).Look("Food_" + type);
        go.Add<SphereCollider>(c => { c.radius = 0.5f; c.isTrigger = true; });
        return go.Add<Food>(f => { f.FoodType = type; f.AddsDNA = dna; });
    }

    static GameObject Platform(string name, Transform parent)
    {
        var go = Box(name, parent, new Vector3(0, 0.1f, 0), new Vector3(3, 0.2f, 3), "QuestPlatform", true);
        go.Add<SpriteRenderer>(r => r.sprite = B.Spr("QuestPlatform"));
        go.Add<QuestPlatform>();
        go.SetActive(false);
        return go;
    }

    // An object with a box collider (a trigger when asked) at a world position.
    static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size, string tag = null, bool trigger = false)
    {
        var go = B.Obj(name, parent, tag);
        At(go, pos.x, pos.y, pos.z);
        go.Add<BoxCollider>(c => { c.size = size; c.isTrigger = trigger; });
        return go;
    }

    static void At(GameObject go, float x, float y, float z) => go.transform.position = new Vector3(x, y, z);

    // Placeholder art of a world object: a mesh and its material, both named after it.
    static GameObject Look(this GameObject go, string name)
    {
        go.Add<MeshFilter>(f => f.sharedMesh = B.Mesh(name));
        go.Add<MeshRenderer>(r => r.materials = new[] { B.Mat(name) });
        return go;
    }
}
