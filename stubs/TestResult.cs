// Stand-in for Unity Test Tools' UnityTest.TestResult: the type only, as the game's runner callback names it.
namespace UnityTest
{
	public class TestResult
	{
	}
}
