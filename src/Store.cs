/// <summary>
/// The shop of hard currency. Purchases go through the store of the platform, which is not here:
/// none is ever paid.
/// </summary>
public class Store : BaseWindow
{
}
