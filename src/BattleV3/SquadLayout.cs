/*
 * Works out where each unit of a squad stands and how many units a squad shows. Init takes 4, 8 or
 * 16 units from the battle detail setting, which rebuilds the display thresholds, then fixes the
 * column count. GetUnitPos builds and caches a whole formation for one squad id, rotated by the
 * squad angle with random jitter, and returns one slot from it. UnitNumeric2LogicNumber maps a
 * troop quantity onto 1..SquadUnitCount through quadratic thresholds.
 */
using UnityEngine;

namespace BattleV3
{
    public class SquadLayout
    {
        public int ColumnBase { get; private set; }
        public int CountBase { get; private set; }
        public const float squadUnitInterval = 80;
        public const float squadUnitTrivialOffset = 7;
        public const float squadHumanUnitTrivialOffset = 7;
        public const float squadZombieUnitTrivialOffset = 40;

        int mCurSquadId = int.MinValue;
        int fixedSquadColumnNumber = 4;

        // 当前分队的站位列表
        Vector2[] mCurSquadUnitPos;

        public SquadLayout()
        {
        }

        public void Init()
        {
            LoadSetting();
            InitLayout();
        }

        // 4字口层阵
        public Vector2 GetUnitPos(int squadId, int unitCount, int curIndex, float angle, float squadPosX, float squadPosY, bool isHuman)
        {
            // The cache is keyed only by squad id. Repeated calls for the same id return the
            // stored slots even if unitCount or the position differ, so each squad's slots should
            // be read before moving on to another squad.
            if (mCurSquadId != squadId)
            {
                mCurSquadId = squadId;
                mCurSquadUnitPos = new Vector2[unitCount];

                // Human squads jitter by up to ±7 per axis; the others jitter by up to ±40.
                float offset = isHuman? squadHumanUnitTrivialOffset : squadZombieUnitTrivialOffset;

                for (int i = 0; i < unitCount; i++)
                {
                    int columnId = SquadIndexToColumnIndex(i, ColumnBase);
                    // Each row sits one interval behind the one before it. With ColumnBase 4, i=5
                    // is in row 1, so deltaX is -80.
                    float deltaX = -(i / ColumnBase) * squadUnitInterval;
                    // Centres the columns on the squad point. With ColumnBase 4, columns 0..3 give
                    // -120, -40, 40 and 120.
                    float deltaY = (columnId % ColumnBase + 0.5f - (float)ColumnBase / 2) * squadUnitInterval;
                    // Rotates (deltaX, deltaY) by angle with the standard 2D rotation, then adds
                    // uniform jitter in [-offset, offset].
                    mCurSquadUnitPos[i].x = squadPosX + (float)(System.Math.Cos(angle) * deltaX - System.Math.Sin(angle) * deltaY) + Random.Range(-offset, offset);
                    mCurSquadUnitPos[i].y = squadPosY + (float)(System.Math.Sin(angle) * deltaX + System.Math.Cos(angle) * deltaY) + Random.Range(-offset, offset);
                }
            }

            return mCurSquadUnitPos[curIndex];
        }

        /// <summary>
        /// 计算某个作战单位的XY坐标相对于编队的中心的偏移量
        /// 队形排列的规律: 是按照 “四字口”的规律进行排序, 另外注意特殊情况:
        /// 在队形格子数量是奇数的案例中, 4字口横向竖排序后,"最高点"根据“四字口”的对称性, 是重复的.
        /// 比如格子数量如是为5, 则2号和3号是对称的, 导致在最终计算时, 3号不能使用.这种场合的坐标计算需要进行调转后计算.
        /// </summary>
        private int SquadIndexToColumnIndex(int squadIndex, int columnBase)
        {
            int remainder = squadIndex % columnBase;
            int baseNumber = 0;
            if (columnBase % 2 == 0)
            {
                baseNumber = columnBase / 2 - 1;
            }
            else
            {
                baseNumber = columnBase / 2;
            }

            bool isLeft = (remainder % 2 == 0);
            int temNumber = (remainder + 1) / 2;

            // Fills columns from the centre outward, alternating sides. With columnBase 4,
            // remainders 0,1,2,3 map to columns 1,2,0,3. With 5, they map to 2,3,1,4,0.
            int result = baseNumber + (isLeft ? -1 : 1) * temNumber;

            return result;
        }

        void LoadSetting()
        {
            if (App.GameSettingMgr != null)
            {
                int detail = App.GameSettingMgr.BattleDetailLevel;
                // Any other detail value leaves SquadUnitCount as it was.
                if (detail == 1)
                    this.SquadUnitCount = 4;
                else if (detail == 2)
                    this.SquadUnitCount = 8;
                else if (detail == 3)
                    this.SquadUnitCount = 16;
            }
        }

        public int SquadUnitCount
        {
            get { return squadUnitCount; }
            set
            {
                squadUnitCount = value;
                // 刷新临界值
                displayThresholds = new int[squadUnitCount];
                // Threshold k is round(1000·k²/n²). For n=4 the thresholds are 63, 250, 563 and
                // 1000.
                float presision = ((float)1000) / (squadUnitCount * squadUnitCount);

                for (int iter = 1; iter <= squadUnitCount; iter ++)
                {
                    float threshold = presision * iter * iter;
                    displayThresholds[iter - 1] = (int)(threshold + 0.5f);
                }
            }
        }

        public int UnitNumeric2LogicNumber(int numeric)
        {
            // Returns the position of the first threshold above numeric, plus one. With n=4, 0
            // gives 1, 100 gives 2, and 1000 or more gives 4, so the result is never below 1.
            for (int iter = 0; iter < displayThresholds.Length; iter++)
            {
                if (numeric < displayThresholds[iter])
                {
                    return iter + 1;
                }
            }

            return displayThresholds.Length;
        }

        public int squadUnitCount;
        int[] displayThresholds;

        void InitLayout()
        {
            CountBase = SquadUnitCount;

            // When the fixed column number is not positive, the loop picks the smallest c with c·c
            // ≥ CountBase; for 8 that is 3.
            if (fixedSquadColumnNumber > 0)
            {
                ColumnBase = fixedSquadColumnNumber;
            }
            else
            {
                int c = 0;
                while (c * c < CountBase)
                {
                    c++;
                }
                ColumnBase = c;
            }
        }

        public int Rows
        {
            // This is ceiling division: 8 units in 4 columns give 2 rows, and 9 give 3.
            get { return CountBase / ColumnBase + (CountBase % ColumnBase == 0 ? 0 : 1); }
        }

        public int WhichRow(int id)
        {
            return id / ColumnBase;
        }
    }
}
