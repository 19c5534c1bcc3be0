// Stand-in for WeightedRandomizer (WeightedRandomization), outside code that isn't served here.
using System.Collections.Generic;
using System.Linq;

namespace WeightedRandomization
{
    public class WeightedRandomizer<T>
    {
        static readonly System.Random random = new System.Random();
        readonly Dictionary<T, float> weights = new Dictionary<T, float>();

        public void AddOrUpdateWeight(T value, float weight)
        {
            weights[value] = weight;
        }

        // A value drawn with the chance of its weight over all the weights.
        public T GetNext()
        {
            double roll = random.NextDouble() * weights.Values.Sum();
            foreach (var pair in weights)
            {
                if (roll < pair.Value) return pair.Key;
                roll -= pair.Value;
            }
            return weights.Keys.Last();
        }
    }
}
