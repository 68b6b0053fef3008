using UnityEngine;
using UnityEngine.UIElements;
using Unity.Mathematics;

public class InteractionCoverAreaVE : VisualElement
{
    public const string VE_STYLE = "interaction-cover-area";
    /// <summary>
    /// Minimum size in pixels; not read by the shown code.
    /// </summary>
    public Vector2Int minSize = new(416,324);
    public MeshRenderer rend;
    public void SetupContainers()
    {
        if (!rend)
        {
            var area = GameObject.CreatePrimitive(PrimitiveType.Quad);
            area.transform.position = Vector3.zero.WithX(-8);
            rend = area.GetComponent<MeshRenderer>();
        }
        // A copied material keeps the colour change off the shared material.
        rend.material = new Material(rend.sharedMaterial)
        {
            color = Tweaks.MetaProgression_InteractionCoverColor.GetColorSafe()
        };
        rend.transform.position = new(-18, 20, 0);
        // A near-zero Y scale flattens the quad; its position is set again in UpdatePosition.
        rend.transform.localScale = new Vector3(-18, 0.0001f, 20);
        LayerManagement.SetLayerMask(rend.gameObject, LayerManagement.LAYER_STATIONS);
    }
    public void UpdatePosition()
    {
        if (GetFirstAncestorOfType<UI_TerminalScreen>() is not { } terminal || !rend)
            return;
        
        var tweaks = Tweaks.MetaProgression_InteractionUITuning;
        var screen = terminal.screenCoords;
        var screenSize = new Vector2(screen.width, screen.height);
        // Fixed render texture size, so the result does not depend on screen resolution.
        var gameplane = new Vector2Int(560, 720); //now using the rendertexture size so should be same on all resolutions.
        
        #region offset
        //this rely on the fact that the terminal UI is replacing the game ui (so takes up whole screen)
        var pivot = new Vector2(tweaks.X, tweaks.Y);
        
        var position = layout.position;
        var size = layout.size;
        var dim = position + size;
        // The top is clamped to 80 at most, then pulled up when the bottom would run past the
        // plane height.
        var y = Mathf.Min(position.y, 80); 
        var localDim = dim - new Vector2(position.x, y); //offset from panel position
        var overrun = gameplane - localDim;
        if (overrun.y < 0)
            y += overrun.y;

        var localPos = new Vector2(position.x, y);
        #endregion

        // Panel centre mapped to about -1..1 across the screen and then shifted by the pivot.
        var perspective = 2f * ( localPos + size / 2f ) / screenSize - pivot;
        Debug.Log($"wPos {localPos} | sPos {screenSize} | size {size} | pivot {pivot} | perspective {perspective}");

        //time to make sure the cylinder is aligned with the terminal ui.
        float deg2rad = Mathf.PI * 2 / 360, rad2deg = 1 / deg2rad;
        // tweaks.Z is an angle in degrees that gets converted to radians.
        float tabHeightRad = tweaks.Z  * deg2rad, //30 DEG
               scrw = screenSize.x * tabHeightRad,
               scrh = screenSize.y * tabHeightRad,
               wUndischarge = perspective.x * scrw, //to try and undo the interpolation experimentally found on the horizontal scale
               wScale = 0.937433229f + math.abs(wUndischarge) / 1024f; //intuition didnt work so this is just weird guesswork
        var tg = math.tan(tweaks.Z * Mathf.Deg2Rad) * (rad2deg + rad2deg * (wScale - 1));

        var w = new Vector2(screenSize.x + tweaks.Y * tweaks.Rz, screenSize.y + tweaks.Y * tweaks.Rz) * gameplane / screenSize / 2;
        var offset = 
            new Vector3(
                -perspective.x * w.x * math.tan(tg * deg2rad) + tweaks.X,
                3 + perspective.y * w.y * math.tan(tg * deg2rad),
               0);


        // Rotation is reset so nothing set earlier affects the placement below.
        rend.transform.localRotation = Quaternion.identity; //reset rotation in case we had set it                                         
        rend.transform.position = 0.1f * 0.1f * Mathf.Pow(1.09f - 0.5f * perspective.y, 2)* ( new Vector3(scrw / 1.33f + 0.1f, 0, 0) * -perspective.x + UnityUtil.LerpYawToCamera(-scrw / 1.33f + offset.x / 2.46f, 3.538810252f)) 
                                 + new Vector3(0,perspective.y * scrh / 3.4f - 3, 1.36f);

        Debug.Log($"f {pivot}P {perspective} ss {screenSize} wp {localPos} s {screen}");
    }
    
    public class InteractionCoverAreaTraits : VisualElement.UxmlTraits
    {
        public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
        {
            base.Init(ve, bag, cc);
            (ve as InteractionCoverAreaVE)!.UpdatePosition();
        }
    }
    
}
