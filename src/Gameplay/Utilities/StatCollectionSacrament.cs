namespace Gameplay.Utilities
{
    using Gameplay.Tags;
    using UnityEngine;

    /// <summary>
    /// A component that carries a tag-scoped stat collection for its object, so that connectors
    /// can link a parent's collection to a child's.
    /// </summary>
    public class StatCollectionSacrament : MonoBehaviour, IStatCollectionHolder
    {
        public StatTagCollection statCollection = new StatTagCollection();

        [SerializeField]
        public CsTag[] tags = new CsTag[0];

        public StatTagCollection Stats => statCollection;

        public Transform HolderTransform => transform;

        public CsTag[] CsTags => tags;

        public void Awake()
        {
            statCollection.SetHolder(this);
        }

        public void RegisterChildCollection(StatTagCollection child)
        {
            statCollection.RegisterChildCollection(child);
        }

        public void UnregisterChildCollection(StatTagCollection child)
        {
            statCollection.UnregisterChildCollection(child);
        }
    }
}
