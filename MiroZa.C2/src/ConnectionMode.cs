namespace MiroZa.C2
{
    public enum ConnectionMode
    {
        Live,
        Test,
        // The earlier name of the test service's mode.
        Debug = Test
    }
}
