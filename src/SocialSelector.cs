/// <summary>
/// Four selector values; none is zero, so uninitialized fields default to it.
/// </summary>
public enum SocialSelector
{
    none, VK, OK, FB
}
