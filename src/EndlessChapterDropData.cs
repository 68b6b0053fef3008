/*
 * Stores per-chapter drop settings and, on every inspector edit, forces both weight curves of each
 * chapter to ClampForever.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EndlessChapterDropData", menuName = "CG/ChapterDropConfig", order = 1)]
public class EndlessChapterDropData : ScriptableObject
{
    public ChapterDropConfig[] ChapterConfigs;
    
    public void OnValidate()
    {
        foreach (ChapterDropConfig chapterDropConfig in ChapterConfigs)
        {
            // ClampForever makes Evaluate return the first or last key's value for inputs outside
            // the keyed range, instead of looping.
            chapterDropConfig.LevelWeightDistribution.preWrapMode = WrapMode.ClampForever;
            chapterDropConfig.LevelWeightDistribution.postWrapMode = WrapMode.ClampForever;
            chapterDropConfig.DifficultyWeightDistribution.preWrapMode = WrapMode.ClampForever;
            chapterDropConfig.DifficultyWeightDistribution.postWrapMode = WrapMode.ClampForever;
        }
    }
}
