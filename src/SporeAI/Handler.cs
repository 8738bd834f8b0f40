using UnityEngine;
using UnityEngine.AI;

namespace SporeAI
{
    /// <summary>
    /// The bot's brain, beside its Enemy: every FreqEnemyFindEnemy seconds attacks the player within
    /// reach or lets it go once it leaves the pursuit zone; FollowHandler does the chase, and close
    /// to the target the bot hits it every AttackRate seconds.
    /// </summary>
    public class Handler : MonoBehaviour
    {
        public enum BehaviourType
        {
            Attack
        }

        public ISporeAIController Controller;
        public NavMeshAgent Agent;

        /// <summary> Reach of a hit; FollowHandler stops the agent within 2 units. </summary>
        public float AttackDistance = 2f;
        /// <summary> Seconds between hits. </summary>
        public float AttackRate = 1f;

        private FollowHandler _followHandler;
        private Monster _monster;
        private Monster _player;
        private Monster _pursued;
        private float _findTimer;
        private float _attackTimer;

        void Awake()
        {
            Controller = GetComponent<ISporeAIController>();
            Agent = GetComponent<NavMeshAgent>();
            _monster = GetComponent<Monster>();
            _followHandler = new FollowHandler(this);
        }

        void Start()
        {
            _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Monster>();
        }

        void OnEnable()
        {
            _followHandler.OnEnable();
        }

        void OnDisable()
        {
            _followHandler.OnDisable();
        }

        void Update()
        {
            if (GameManager.Link.GetGameStatus() != GameManager.eGameStatus.Game)
            {
                return;
            }

            _findTimer -= Time.deltaTime;
            if (_findTimer <= 0)
            {
                _findTimer = GameConstants.FreqEnemyFindEnemy;
                ChooseBehaviour();
            }

            _followHandler.Update();

            _attackTimer -= Time.deltaTime;
            if (_pursued != null && _attackTimer <= 0 && Controller.IsCanMove() &&
                Vector3.Distance(transform.position, _pursued.GetPosition()) <= AttackDistance)
            {
                _attackTimer = AttackRate;
                Controller.GetAnimationController().Attack();
                AudioManager.Link.playMonsterAttack();
                _pursued.TakeDamage(_monster.GetDamageFromImprove(), _monster);
            }
        }

        void ChooseBehaviour()
        {
            if (_pursued != null)
            {
                if (_pursued.MonsterStatus == Monster.eMonsterStatus.Death || !_pursued.gameObject.activeInHierarchy ||
                    Vector3.Distance(transform.position, _pursued.GetPosition()) > GetPursuitDistance())
                {
                    Monster left = _pursued;
                    _pursued = null;
                    // The bot stops where it is instead of walking on to the last place it saw.
                    Agent.ResetPath();
                    Delegates.OnMonsterLeftFollowZone(Controller, left);
                }
                return;
            }

            if (_player.MonsterStatus == Monster.eMonsterStatus.Alive && _player.gameObject.activeInHierarchy &&
                Vector3.Distance(transform.position, _player.GetPosition()) <= GetAttackDistance())
            {
                _pursued = _player;
                Delegates.ChangeBotBehaviour(Controller, BehaviourType.Attack, _player);
            }
        }

        /// <summary> How near the player must come for the bot to attack; grows with the bot's level. </summary>
        float GetAttackDistance()
        {
            return GameConstants.DistanceToEnemyAttackOrEscape * (1 + _monster.Level * GameConstants.DistanceToEnemyAttackOrEscape_LevelCoef);
        }

        /// <summary> How far a found target is pursued; grows with the bot's level. </summary>
        float GetPursuitDistance()
        {
            return GetAttackDistance() + GameConstants.DistanceToEnemyAttackOrEscape * Mathf.Max(_monster.Level, 1) *
                GameConstants.DistanceToEnemyPursuitEnemy_LevelCoef;
        }

        /// <summary> Walks the agent toward the target at the bot's actual speed. </summary>
        public void Move(Vector3 targetPosition)
        {
            Agent.speed = _monster.GetActualSpeed();
            Agent.SetDestination(targetPosition);
        }
    }
}
