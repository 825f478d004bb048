using System; using System.Linq; using Xunit; using UnityEngine; using Object = UnityEngine.Object;
public class Scratch : Play
{
	[Fact]
	public void Explore()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Game(Returning(), "2x3_tower");
		for (int i = 0; i < 6; i++) Drop(); System.IO.File.WriteAllText("/tmp/log.txt", Log);
		System.IO.File.AppendAllText("/tmp/ex.txt", "\n" + string.Join(",", Bricks) + " score " + Text("score") + " t " + sw.ElapsedMilliseconds + " milestone " + GameObject.FindObjectOfType<MilestoneView>().transform.position + " lvl " + Model.brickLevel);
		System.IO.File.AppendAllText("/tmp/ex.txt", "\n" + string.Join("\n", Object.FindObjectsOfType<Brick>().Select(b => b.name + b.transform.position + b.isDown + b.isFrozen)));
	}
}
