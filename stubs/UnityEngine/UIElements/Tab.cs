// Stand-in for Unity UI Toolkit (UnityEngine.UIElements.Tab): a tab header element that keeps its label.
namespace UnityEngine.UIElements
{
    /// <summary>One tab of a tab view: an element with a label; the code treats tabs as plain elements.</summary>
    public class Tab : VisualElement
    {
        public static readonly string ussClassName = "unity-tab";

        public Tab()
        {
            AddToClassList(ussClassName);
        }

        public Tab(string label) : this()
        {
            this.label = label;
        }

        public string label { get; set; }
    }
}
