namespace LS2.Class
{
    /// <summary>
    /// 撤消管理器的状态变化：可撤消、可重做或两者。
    /// </summary>
    public delegate void UndoEvent(object sender, UndoOption option);
}
