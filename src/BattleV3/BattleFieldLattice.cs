using System.Collections.Generic;

namespace BattleV3
{
    /// <summary>
    /// The battlefield cut into square cells of CellSize logic units, for finding the units near
    /// a point: units are put in the cell of their position.
    /// </summary>
    public class BattleFieldLattice
    {
        private float cellSize;
        private Dictionary<long, List<UnitBase>> cells = new Dictionary<long, List<UnitBase>>();

        public BattleFieldLattice(float cellSize)
        {
            this.cellSize = cellSize;
        }

        public float CellSize
        {
            get { return cellSize; }
        }

        public void Clear()
        {
            cells.Clear();
        }

        public void Add(UnitBase unit)
        {
            long key = Key(unit.Position.x, unit.Position.y);
            List<UnitBase> list;
            if (!cells.TryGetValue(key, out list))
            {
                list = new List<UnitBase>();
                cells.Add(key, list);
            }
            list.Add(unit);
        }

        /// <summary>
        /// The units in the cell holding (x, y) and the eight cells around it.
        /// </summary>
        public List<UnitBase> GetNear(float x, float y)
        {
            var result = new List<UnitBase>();
            int cx = (int)System.Math.Floor(x / cellSize);
            int cy = (int)System.Math.Floor(y / cellSize);
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    List<UnitBase> list;
                    if (cells.TryGetValue(Pack(cx + i, cy + j), out list))
                    {
                        result.AddRange(list);
                    }
                }
            }
            return result;
        }

        long Key(float x, float y)
        {
            return Pack((int)System.Math.Floor(x / cellSize), (int)System.Math.Floor(y / cellSize));
        }

        static long Pack(int cx, int cy)
        {
            return ((long)cx << 32) ^ (uint)cy;
        }
    }
}
