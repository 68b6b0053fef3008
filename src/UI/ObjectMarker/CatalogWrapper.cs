using System.Collections.Generic;

namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// The cosmetics catalog as the HUD reads it: the projection colours it holds.
    /// </summary>
    public class CatalogWrapper
    {
        private static CatalogWrapper _instance;

        public static CatalogWrapper instance => _instance ??= new CatalogWrapper();

        /// <summary>
        /// Every projection colour of the catalog.
        /// </summary>
        public readonly List<ProjectionColorCosmetic> ProjectionColors = new List<ProjectionColorCosmetic>();

        /// <summary>
        /// The catalog's projection colours grouped by the projection each is made for.
        /// </summary>
        public ProjectionColorsMap GetProjectionColorsMap()
        {
            return new ProjectionColorsMap(ProjectionColors);
        }
    }

    /// <summary>
    /// Projection colours grouped by their projection's id, in catalog order.
    /// </summary>
    public class ProjectionColorsMap
    {
        public readonly Dictionary<string, List<ProjectionColorCosmetic>> CosMapByProj = new Dictionary<string, List<ProjectionColorCosmetic>>();

        public ProjectionColorsMap(IEnumerable<ProjectionColorCosmetic> colors)
        {
            foreach (var color in colors)
            {
                if (color == null || color.ProjectionID == null)
                {
                    continue;
                }

                if (!CosMapByProj.TryGetValue(color.ProjectionID, out var list))
                {
                    list = new List<ProjectionColorCosmetic>();
                    CosMapByProj.Add(color.ProjectionID, list);
                }

                list.Add(color);
            }
        }
    }
}
