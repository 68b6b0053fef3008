using System.Collections.Generic;
using Gameplay.Tags;

namespace SYSALIN
{
    public abstract partial class AbstractCloneStarObject
    {
        /// <summary>
        /// The object's descriptive data: for now the names of the tags its TagComponent holds.
        /// </summary>
        public CloneStarObjectData Data => new CloneStarObjectData(this);

        /// <summary>
        /// A view on an object's descriptive data.
        /// </summary>
        public readonly struct CloneStarObjectData
        {
            private readonly AbstractCloneStarObject owner;

            public CloneStarObjectData(AbstractCloneStarObject owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The names of the object's tags; none when it has no TagComponent.
            /// </summary>
            public IEnumerable<string> Tags
            {
                get
                {
                    TagComponent tags = owner != null ? owner.GetComponent<TagComponent>() : null;
                    if (tags == null)
                    {
                        yield break;
                    }

                    foreach (CsTag tag in tags.Tags)
                    {
                        if (tag != null)
                        {
                            yield return tag.Name;
                        }
                    }
                }
            }
        }
    }
}
