using System.Collections.Generic;
using System.Linq;

namespace TorneVik.Common
{
    public static class PersonalGoalModelExtensions
    {
        public static int GetThresholdCurrency(this PersonalGoalModel goal)
        {
            return goal.ThresholdCurrency;
        }

        /// <summary>
        /// How many benchmarks the currency has reached.
        /// </summary>
        public static int GetBenchMarksPassed(this PersonalGoalModel goal, int currency)
        {
            return goal.Benchmarks.NullSafeEnumerable().Count(benchmark => benchmark <= currency);
        }

        /// <summary>
        /// The benchmarks after a leading 0, so entry n is where the n-th benchmark is reached and
        /// entry n + 1 the next one.
        /// </summary>
        public static List<int> GetBenchmarks(this PersonalGoalModel goal)
        {
            var benchmarks = new List<int> { 0 };
            benchmarks.AddRange(goal.Benchmarks.NullSafeEnumerable());
            return benchmarks;
        }

        /// <summary>
        /// The currency still needed for the next benchmark, or 0 once every benchmark is passed.
        /// </summary>
        public static int GetUntilNextReward(this PersonalGoalModel goal, int currency)
        {
            var next = goal.Benchmarks.NullSafeEnumerable().Where(benchmark => benchmark > currency).DefaultIfEmpty(currency).First();
            return next - currency;
        }
    }
}
