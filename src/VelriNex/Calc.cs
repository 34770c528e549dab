/*
 * Holds stateless formulas that are each linear in level or floor.
 */
namespace VelriNex
{
    public static class Calc
    {
        public static double CostChara(double cost, long level, int index)
        {
            // Cost grows by one step per level, so level 4 costs five times cost.
            return cost * (level + 1);
        }

        // Level 0 keeps the default touchPower of 1.
        public static double GetTapDamage(long level)
        {
            return level + 1;
        }

        public static double GetCharaDamage(int index, long level, double damage)
        {
            // Level 0 gives zero damage, and level 3 gives three times damage.
            return damage * level;
        }

        // Floor 1 keeps the default EnemyMAXHP of 100.
        public static double GetEnemyHP(long floor)
        {
            return 100 * floor;
        }

        public static double GetEnemyGold(long floor)
        {
            // Floor 3 gives 30 gold.
            return 10 * floor;
        }
    }
}
