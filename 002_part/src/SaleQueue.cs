[System.Serializable]
public class SaleQueue
{
}
