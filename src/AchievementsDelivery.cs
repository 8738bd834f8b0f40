using UnityEngine;
using static Achievement;

//Выдавщик достижений; отсылает сообщение о необходимости выдать достижения
//и отслеживает появление новых достижений
public class AchievementsDelivery : MonoBehaviour {

    #region Поочерёдная обработка выдачи достижений

    private Player _player; //ссылка на игрока

    Vector3 _RamblerOldPosition = Vector3.zero;

    void Start()
    {
        // Needs an object tagged "Player" that carries a Player component.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        Achiev_Follower();
    }
    
    /// <summary>
    /// Достижение "Вездесущки": просыпайся с корками каждый день и играй
    /// </summary>
    void Achiev_Follower()
    {
        // Days are compared as local short-date strings.
        string today = System.DateTime.Now.ToShortDateString(); //сегодня
        string oldday = System.DateTime.Now.AddDays(-1).ToShortDateString(); //вчера

        string oldLastDateOnline = PlayerPrefs.GetString("LastDateOnline"); //последняя дата

        // Last online yesterday adds 1 to the streak, and a gap of more than a day restarts it at
        // 1. Same day, or no stored date on a first run, leaves it unchanged.
        if (oldLastDateOnline.Equals(oldday))
        {
            //достижение в продолжении 1 обновляем на +1
            _player.AchievementData.AddProgress(Achievement.eType.Follower, 1);
        }
        else
            if ((oldLastDateOnline.Length > 0) && (!oldLastDateOnline.Equals(today)))
            {
                //модель играла раньше, но сейчас запуск игры не в первый день. Начинаем отсчет с 1 для достижения. 
                _player.AchievementData.SetProgress(Achievement.eType.Follower, 1);
            }

        // Written after the check, so the comparison above used the previous session's date.
        PlayerPrefs.SetString("LastDateOnline", today);
    }

    /// <summary>
    /// Достижение "Истребитель": убей 1000 монстров
    /// </summary>
    void Achiev_Exterminator()
    {
        _player.AchievementData.AddProgress(eType.Exterminator, 1);
    }

    /// <summary>
    /// Достижение "Голиаф": Набери максимум уровень отличия (уровень игрока - уровень противника), убивая других монстров
    /// </summary>
    void Achiev_Goliath(int playerLevel, int enemyLevel)
    {
        int levelDifference = playerLevel - enemyLevel; //уровень отличия

        // Only wins over lower-level enemies count. The largest gap is kept: player 12 against
        // enemy 9 stores 3 if the current value is below 3.
        if (levelDifference <= 0)  return;

        //если достигнут маленький максимум, то увеличим достижение
        if (_player.AchievementData.GetProgress(Achievement.eType.Goliath) < levelDifference)
            _player.AchievementData.SetProgress(Achievement.eType.Goliath, levelDifference);
    }

    /// <summary>
    /// Достижение "Давид": Набери максимум уровень отличия (уровень игрока - уровень противника), в котором преимущество на твоей стороне, побеждая монстров выше тебя по уровню
    /// </summary>
    void Achiev_David(int playerLevel, int enemyLevel)
    {
        int levelDifference = enemyLevel - playerLevel; //уровень отличия

        // Mirror of Goliath: only wins over higher-level enemies count, e.g. player 5 against
        // enemy 8 gives 3.
        if (levelDifference <= 0) return;

        //если достигнут маленький максимум, то увеличим достижение
        if (_player.AchievementData.GetProgress(Achievement.eType.David) < levelDifference)
            _player.AchievementData.SetProgress(Achievement.eType.David, levelDifference);
    }

    /// <summary>
    /// В любой момент, когда монстр убивает другого монстра
    /// </summary>
    void OnMonsterKillMonster(Monster attacker, Monster victim)
    {
        //атакер - не игрок
        if (attacker != _player) return;
             
        // Runs only for kills made by the player.
        Achiev_Exterminator();
    
        Achiev_David(attacker.Level, victim.Level);

        Achiev_Goliath(attacker.Level, victim.Level);
    }

    /// <summary>
    /// Достижения "Вышибала: пройди множество квестов" - 1", "Вышибала 2" - 21", "Вышибала 3" - 41", "Вышибала 4" - 101".
    /// </summary>
    void Achiev_Executor()
    {
        _player.AchievementData.AddProgress(eType.Executor, 1);
    }

    /// <summary>
    /// Достижения "Пожиратель" - "Съешь 1 еду", "Пожиратель 2" - "Съешь 21 еду", "Пожиратель 3" - "Съешь 401 еду""
    /// </summary>
    void Achiev_Devourer()
    {
        _player.AchievementData.AddProgress(Achievement.eType.Devourer, 1);
    }

    /// <summary>
    /// Достижение "Жертва червя": умри из-за червя 1 раз
    /// </summary>
    void Achiev_VictimOfWorm()
    {
        _player.AchievementData.AddProgress(Achievement.eType.Victim_of_firework, 1);
    }

    /// <summary>
    /// Достижение "Поклонник": Задонать 5 раз "
    /// </summary>
    /// <param name="value"></param>
    void Achiev_Fan(int value)
    {
        // value is added exactly as the purchase event passes it.
        _player.AchievementData.AddProgress(Achievement.eType.Fan, value);
    }

    /// <summary>
    /// Достижение "Монстрорит - купи хотя бы 1 из монстров, за монет."
    /// </summary>
    void Achiev_Monstercrafter() 
    {
        //количество открытых частей в данный момент
        float allopen = MonsterSkin.CountBoughtElements(-1);

        // Both counts leave out the free starting parts (CostDNA 0). Float division keeps the fraction.
        float allcount = PrefabsMonsterSkin.CountAvailableToBuy(-1);

        //в процентах
        _player.AchievementData.SetProgress(Achievement.eType.Monstercrafter, Mathf.CeilToInt(allopen / allcount * 100));
    }

    /// <summary>
    /// Достижение "Зритель: Посмотрите 20 рекламы за лут-бокс!"
    /// </summary>
    void Achiev_Watcher()
    {
        _player.AchievementData.AddProgress(Achievement.eType.Watcher, 1);
    }

    /// <summary>
    /// Достижения "Виртуоз: используй свое умение 20 раз в самых различных сражениях"
    /// </summary>
    void Achiev_Virtuoso()
    {
        _player.AchievementData.AddProgress(Achievement.eType.Virtuoso, 1);
    }

    /// <summary>
    /// Достижение "Каменщик: получи бафф от конкурса"
    /// </summary>
    void Achiev_Mason()
    {
        _player.AchievementData.AddProgress(Achievement.eType.Mason, 1);
    }

    /// <summary>
    /// Достижение "Скиталец: Пройди большое расстояние(ориентир на скорость 1 м/с):  "
    /// </summary>
    void Achiev_Rambler()
    {
        // Distance accumulates only while the game status is Game.
        if (GameManager.Link == null) return;
        if (GameManager.Link.GetGameStatus() != GameManager.eGameStatus.Game) return;

        //суммируем пройденное за все запуски
        PlayerPrefs.SetFloat("TraveledDist", PlayerPrefs.GetFloat("TraveledDist") + Vector3.Distance(_RamblerOldPosition, _player.bodyTransform.position));

        //Соотносим достижение с пройденным с 
        int dist = Mathf.FloorToInt(PlayerPrefs.GetFloat("TraveledDist") / (250f * RemoteSettingsMonster.Link.GetBasicSpeed()));

        // Runs every frame in game, so SetProgress writes PlayerPrefs every frame.
        _player.AchievementData.SetProgress(eType.Rambler, dist);

        // Stored after measuring so the next frame adds only the new movement.
        _RamblerOldPosition = _player.bodyTransform.position;
    }

    /// <summary>
    /// Достижение "Кладоискатель:  найди 11 кейсов."
    /// </summary>
    void Achiev_TreasureHunter()
    {
        _player.AchievementData.AddProgress(eType.Treasure_hunter, 1);
    }

    /// <summary>
    /// Достижение "Мазохист: сними 1 500 000 единиц здоровья своего игрока"
    /// </summary>
    void Achiev_Masochist(int damage)
    {
        _player.AchievementData.AddProgress(eType.Masochist, damage);
    }

    /// <summary>
    /// Достижение "Садист": снизь суммарное здоровье своих противников на 20 000 единиц здоровья."
    /// </summary>
    void Achiev_Sadist(int damage)
    {
        _player.AchievementData.AddProgress(eType.Sadist, damage);
    }

    /// <summary>
    /// Достижение "Живучий: Возродись 9 раз"
    /// </summary>
    void Achiev_Undying()
    {
        _player.AchievementData.AddProgress(eType.Undying, 1);
    }

    /// <summary>
    /// Достижение "Взяточник: получи 100 000 единиц монет взятками в конце квеста."
    /// </summary>
    /// <param name="dnacount"></param>
    void Achiev_Trader(int dnacount)
    {
        _player.AchievementData.AddProgress(eType.Trader, dnacount);
    }
    #endregion

    #region Реакция на события


    /// <summary>
    /// Когда монтр получил урон
    /// </summary>
    /// <param name="victim"></param>
    /// <param name="attacker"></param>
    /// <param name="damage"></param>
    void OnMonsterTakeDamage(Monster victim, Monster attacker, int damage)
    {
        //монстр-игрок получил урон
        if (victim == _player && attacker != null)
        {
            // Damage taken counts only when there is an attacker. Because of the else, a hit the
            // player deals to itself counts only here.
            Achiev_Masochist(damage);
        }
        else
        //monster-игрок нанёс урон
        if (attacker == _player && victim != null)
        {
            Achiev_Sadist(damage);
        }
    }
    #endregion


    private void OnLevelWasLoaded(int level)
    {
        // The object tagged Player is looked up again after every scene load.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
  }

    void Update()
    {
        //проверяем на выдачу достижении путешественника - нельзя по OnEnable - GameObject в котором сидит скрипт, выключается и включается слишком часто.
        Achiev_Rambler();
    }
    #region Подписка / отписка
    void OnEnable()
    {
        // Every handler added here must be removed in OnDisable in the same form, or a disabled
        // object keeps receiving events.
        DelegatesManager.OnMonsterKillMonster += OnMonsterKillMonster;

        DelegatesManager.OnPlayerBoughtSkinElement += OnPlayerBoughtSkinElement;

        DelegatesManager.OnPlayerCompletedQuest += Achiev_Executor;
        DelegatesManager.OnPlayerEatFood += Achiev_Devourer;
        // Every monster death arrives here; OnPlayerDeath keeps only the player's.
        DelegatesManager.OnMonsterDeath += OnPlayerDeath;
        DelegatesManager.OnPlayerBoughtInAppPurchase += Achiev_Fan;
        DelegatesManager.OnPlayerWatchedRewardedVideo += Achiev_Watcher;
        DelegatesManager.OnPlayerImproveMonsterParams += OnPlayerImproveMonsterParams;
        DelegatesManager.OnPlayerUseAbility += Achiev_Virtuoso;
        DelegatesManager.OnPlayerTakeBuffBonus += Achiev_Mason;
        DelegatesManager.OnPlayerOpenedBonusChest += Achiev_TreasureHunter;

        DelegatesManager.OnMonsterTakeDamage += OnMonsterTakeDamage;
        DelegatesManager.OnPlayerRecovered += Achiev_Undying;

        DelegatesManager.OnPlayerExchangeCurrency += OnPlayerExchangeCurrency;
    }

    void OnDisable()
    {
        DelegatesManager.OnMonsterKillMonster -= OnMonsterKillMonster;

        DelegatesManager.OnPlayerBoughtSkinElement -= OnPlayerBoughtSkinElement;

        DelegatesManager.OnPlayerCompletedQuest -= Achiev_Executor;
        DelegatesManager.OnPlayerEatFood -= Achiev_Devourer;
        DelegatesManager.OnMonsterDeath -= OnPlayerDeath;
        DelegatesManager.OnPlayerBoughtInAppPurchase -= Achiev_Fan;
        DelegatesManager.OnPlayerWatchedRewardedVideo -= Achiev_Watcher;
        DelegatesManager.OnPlayerImproveMonsterParams -= OnPlayerImproveMonsterParams;
        DelegatesManager.OnPlayerUseAbility -= Achiev_Virtuoso;
        DelegatesManager.OnPlayerTakeBuffBonus -= Achiev_Mason;
        DelegatesManager.OnPlayerOpenedBonusChest -= Achiev_TreasureHunter;

        DelegatesManager.OnMonsterTakeDamage -= OnMonsterTakeDamage;
        DelegatesManager.OnPlayerRecovered -= Achiev_Undying;

        DelegatesManager.OnPlayerExchangeCurrency -= OnPlayerExchangeCurrency;
    }

    /// <summary>
    /// Когда игрок тратит валюту
    /// </summary>
    /// <param name="dna"></param>
    /// <param name="lvlpoints"></param>
    void OnPlayerExchangeCurrency(int dna, int lvlpoints)
    {
        // Only dna counts toward Trader; lvlpoints are ignored.
        Achiev_Trader(dna);
    }

    /// <summary>
    /// Обработка улучшения характеристик монстра
    /// </summary>
    /// <param name="type"></param>
    void OnPlayerImproveMonsterParams(ImproveParams.ImproveParamTypes type)
    {
        switch (type)
        {
            case ImproveParams.ImproveParamTypes.Speed:
                //Достижение "Прыткий": оббеги карту и увеличь скорость перемещения монстра
                _player.AchievementData.AddProgress(eType.Sprinter, 1);
                break;
            case ImproveParams.ImproveParamTypes.MaxHealth:
                //Достижение "Шестипакс": Прокачай здоровье своего монстра
                _player.AchievementData.AddProgress(eType.Athlete, 1);
                break;
            case ImproveParams.ImproveParamTypes.Damage:
                //Достижение "Боец": Прокачай урон своего монстра
                _player.AchievementData.AddProgress(eType.Wrestler, 1);
                break;
        }
    }

    /// <summary>
    /// Обработка покупки элемента скина в игре
    /// </summary>
    /// <param name="skinElement"></param>
    void OnPlayerBoughtSkinElement(MonsterSkinElement skinElement)
    {
        Achiev_Monstercrafter();
    }

    /// <summary>
    /// Обработка смерти монстра
    /// </summary>
    /// <param name="monster"></param>
    void OnPlayerDeath(Monster monster, IDamageReason killer)
    {
        if (monster != _player) return;

        if (killer == null) return;
        
        // Matched by the exact damager name "Worm".
        if (killer.GetDamagerName() == "Worm")
        {
            Achiev_VictimOfWorm();
        }
    }

    #endregion
}
