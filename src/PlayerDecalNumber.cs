/*
 * Shows a decal number from 0 to 9 on sets of left and right decal projectors. With a player,
 * Start applies the ACTOR_DECAL_NUMBER property and listens for changes to it and for clone
 * events. Without a player, a random number is shown. The first projector of each array serves as
 * the template copied to the rest.
 */
using SYSALIN.Game.Player;
using SYSALIN.Network;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public class PlayerDecalNumber : MonoBehaviour
{
    [SerializeField] public DecalProjector[] leftDecals;
    [SerializeField] public DecalProjector[] rightDecals;
    
    public readonly int atlasWidth = 4;
    public readonly AutoUnsubscribeCollection listeners = new();

    public Player player;

    public void OnDestroy() => listeners.Unsubscribe();

    public void Start()
    {
        if (player != null)
        {
            SetActorDecalNumber();
            listeners.Cleanup();
            listeners.Add(player.ListenForLocal(PropertyNames.ACTOR_DECAL_NUMBER, (int? data) => SetActorDecalNumber((int)data)));
            listeners.Add(player.ListenForLocal(PropertyNames.CLONE_PLAYER, OnPlayerCloned));
        }
        else
        {
            RandomizeDecalNumber();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so this gives 0 to 9.
    /// </summary>
    public void RandomizeDecalNumber() => SetActorDecalNumber(Random.Range(0, 10));

    public void SetActorDecalNumber(int number)
    {
        // Values of 10 or more are ignored, leaving the decals unchanged.
        if (number >= 10)
            return;
        
        // The left side uses number / 2 and the right side uses number % 2; for example, 7 gives
        // atlas positions for 3 and 1.
        ApplyDecalNumberByUVIndex(GetIntPositionInAtlas(number / 2), GetIntPositionInAtlas(number % 2));
    }

    public void SetActorDecalNumber()
    {
        int actorNumber = player.GetCustomProperties<int>(PropertyNames.ACTOR_DECAL_NUMBER);
        SetActorDecalNumber(actorNumber);
    }

    public void ApplyDecalNumberByUVIndex(Vector2 leftUVIndex, Vector2 rightUVIndex)
    {
        // Both arrays need at least one projector, since element 0 is the template.
        DecalProjector newLeftDecal = leftDecals[0];
        DecalProjector newRightDecal = rightDecals[0];

        // atlasWidth / 2 is integer division, so the scale is (2, 4).
        newLeftDecal.uvScale = new Vector2(atlasWidth/2, 4);
        newRightDecal.uvScale = new Vector2(atlasWidth/2, 4);

        // Only the x of each index is read: 0 selects a bias of 0.5, and anything else selects 0.
        if(leftUVIndex.x == 0)
            newLeftDecal.uvBias = new Vector2(0.5f, 0);
        else
            newLeftDecal.uvBias = new Vector2(0, 0);

        if (rightUVIndex.x == 0)
            newRightDecal.uvBias = new Vector2(0.5f, 0);
        else
            newRightDecal.uvBias = new Vector2(0, 0);



        foreach (var item in leftDecals)
        {
            item.material = newLeftDecal.material;
            item.uvBias = newLeftDecal.uvBias;
            item.uvScale = newLeftDecal.uvScale;
        }

        foreach (var item in rightDecals)
        {
            item.material = newRightDecal.material;
            item.uvBias = newRightDecal.uvBias;
            item.uvScale = newRightDecal.uvScale;
        }
    }

    /// <summary>
    /// x is num % 2. y is 3 for 4 and up, 2 for 2 and 3, and otherwise 0; for example, 3 gives (1,
    /// 2).
    /// </summary>
    public Vector2 GetIntPositionInAtlas(int num) => new Vector2(num % 2, num >= 4 ? 3 : (num >= 2) ? 2 : (5 < num && num < 8) ? 1 : 0);

    public void OnPlayerCloned(Player p) => SetActorDecalNumber();
}
