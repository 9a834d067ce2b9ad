/// <summary>
/// 容器类型 of a goods message (nContainerType).
/// </summary>
public enum EClientContainer
{
    TEMPLEFAIR_CONTAINER = 4,   // 神殿仓库
}
