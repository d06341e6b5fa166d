namespace BattleV3
{
    /// <summary>
    /// The battlefield cut into square cells of cellSize logic units (SquadImpManager holds one).
    /// </summary>
    public class BattleFieldLattice
    {
        private float cellSize;

        public BattleFieldLattice(float cellSize)
        {
            this.cellSize = cellSize;
        }
    }
}
