// Stand-in for the Unity_DataNode namespace that UI_ShowAd imports and uses nothing from; it is not the real
// library. A namespace exists only while it holds a type, so it holds this one.
namespace Unity_DataNode
{
    public static class DataNodePlaceholder { }
}
