using FairyGUI;

/// <summary>
/// 单项放进生成器里的接口
/// </summary>
public interface IWrapperItem
{
    GObject obj { get; } // 每一项的GObject,生成器的所有处理必须从这里获取GObject
    void OnAdd2Wrapper(); // 生成器放入一项之后调用
    void OnRemovedWrapper(); // 生成器移除一项之后调用
}
