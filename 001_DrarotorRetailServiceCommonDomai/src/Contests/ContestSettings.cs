/*
 * Holds the store codes and victory conditions that configure a contest. Both collections start
 * empty rather than null, so they can be enumerated without null checks.
 */
using System.Collections.Generic;

namespace Drarotor.RetailService.Common.Domain.Contests
{
    public class ContestSettings
    {
        public IEnumerable<string> Stores { get; set; } = new string[0];
        public List<ContestVictoryCondition> VictoryConditions { get; set; } = new List<ContestVictoryCondition>();
    }

    public class ContestVictoryCondition
    {
        public decimal Key { get; set; }
        public int Value { get; set; }
        public int Limit { get; set; }
    }
}
