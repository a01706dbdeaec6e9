/*
 * Declares an empty internal class with only a parameterless constructor.
 */
namespace PRILEVEX.AgentCommunication
{

    class Test
    {

        public Test()
        {
        }
    }
}
