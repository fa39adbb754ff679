namespace MiroZa.C2
{
    public enum ConnectionMode
    {
        Live,
        Test
    }
}
