// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: a matcher selects entities by the components they have (all of, any of, none of).
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public interface IMatcher<TEntity> where TEntity : class, IEntity {
        /// <summary>Every component index the matcher looks at; a group is updated when one of them changes.</summary>
        int[] indices { get; }
        bool Matches(TEntity entity);

        /// <summary>Triggers a collector when entities enter the matcher's group (added or replaced).</summary>
        TriggerOnEvent<TEntity> Added() {
            return new TriggerOnEvent<TEntity>(this, GroupEvent.Added);
        }

        /// <summary>Triggers a collector when entities leave the matcher's group.</summary>
        TriggerOnEvent<TEntity> Removed() {
            return new TriggerOnEvent<TEntity>(this, GroupEvent.Removed);
        }

        TriggerOnEvent<TEntity> AddedOrRemoved() {
            return new TriggerOnEvent<TEntity>(this, GroupEvent.AddedOrRemoved);
        }
    }

    public interface INoneOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity {
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity {
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    /// <summary>
    /// Each builder call returns a new matcher, so cached matchers are never changed. Matchers with
    /// the same index sets are equal and share one group in a context.
    /// </summary>
    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity {

        static readonly int[] Empty = new int[0];

        readonly int[] _allOfIndices;
        readonly int[] _anyOfIndices;
        readonly int[] _noneOfIndices;
        readonly int[] _indices;

        /// <summary>Names for ToString; the generated *Matcher classes set them.</summary>
        public string[] componentNames { get; set; }

        public int[] indices { get { return _indices; } }

        Matcher(int[] allOf, int[] anyOf, int[] noneOf, string[] componentNames) {
            _allOfIndices = Distinct(allOf);
            _anyOfIndices = Distinct(anyOf);
            _noneOfIndices = Distinct(noneOf);
            _indices = Distinct(_allOfIndices.Concat(_anyOfIndices).Concat(_noneOfIndices));
            this.componentNames = componentNames;
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices) {
            return new Matcher<TEntity>(indices, Empty, Empty, null);
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity>(MergeIndices(matchers), Empty, Empty, NamesOf(matchers));
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices) {
            return new Matcher<TEntity>(Empty, indices, Empty, null);
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity>(Empty, MergeIndices(matchers), Empty, NamesOf(matchers));
        }

        /// <summary>
        /// Entitas sets the any-of indices on this same matcher and returns it. Here a new matcher
        /// is built instead, so the matcher AnyOf is called on keeps its own index sets.
        /// </summary>
        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity>(_allOfIndices, MergeIndices(matchers), _noneOfIndices, componentNames ?? NamesOf(matchers));
        }

        /// <summary>
        /// As with AnyOf, Entitas changes the receiver in place and returns it. This stub returns a
        /// new matcher whose none-of set is the merged indices, and the receiver is left as it was.
        /// </summary>
        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity>(_allOfIndices, _anyOfIndices, MergeIndices(matchers), componentNames ?? NamesOf(matchers));
        }

        public bool Matches(TEntity entity) {
            return entity.HasComponents(_allOfIndices)
                && (_anyOfIndices.Length == 0 || entity.HasAnyComponent(_anyOfIndices))
                && !entity.HasAnyComponent(_noneOfIndices);
        }

        public override bool Equals(object obj) {
            var other = obj as Matcher<TEntity>;
            return other != null
                && _allOfIndices.SequenceEqual(other._allOfIndices)
                && _anyOfIndices.SequenceEqual(other._anyOfIndices)
                && _noneOfIndices.SequenceEqual(other._noneOfIndices);
        }

        public override int GetHashCode() {
            var hash = 17;
            hash = Hash(hash, 1, _allOfIndices);
            hash = Hash(hash, 2, _anyOfIndices);
            return Hash(hash, 3, _noneOfIndices);
        }

        public override string ToString() {
            var parts = new List<string>();
            if (_allOfIndices.Length > 0) {
                parts.Add("AllOf(" + Names(_allOfIndices) + ")");
            }
            if (_anyOfIndices.Length > 0) {
                parts.Add("AnyOf(" + Names(_anyOfIndices) + ")");
            }
            if (_noneOfIndices.Length > 0) {
                parts.Add("NoneOf(" + Names(_noneOfIndices) + ")");
            }
            return string.Join(".", parts);
        }

        string Names(int[] indices) {
            return string.Join(", ", indices.Select(index =>
                componentNames != null && index < componentNames.Length ? componentNames[index] : index.ToString()));
        }

        static int Hash(int hash, int part, int[] indices) {
            hash = hash * 31 + part;
            foreach (var index in indices) {
                hash = hash * 31 + index;
            }
            return hash;
        }

        static int[] Distinct(IEnumerable<int> indices) {
            return indices.Distinct().OrderBy(index => index).ToArray();
        }

        static int[] MergeIndices(IMatcher<TEntity>[] matchers) {
            return matchers.SelectMany(matcher => matcher.indices).ToArray();
        }

        static string[] NamesOf(IMatcher<TEntity>[] matchers) {
            return matchers.OfType<Matcher<TEntity>>().Select(matcher => matcher.componentNames).FirstOrDefault(names => names != null);
        }
    }
}
