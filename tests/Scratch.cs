using System; using System.Linq; using Xunit; using UnityEngine; using Object = UnityEngine.Object;
public class Scratch : Play
{
	static void W(string s) => System.IO.File.AppendAllText("/tmp/ex.txt", s + "\n");
	[Fact]
	public void Explore()
	{
		var u = Returning(); u.highscore = 1; u.oldHighscore = 1;
		Game(u, "2x1_brick");
		var sw0 = System.Diagnostics.Stopwatch.StartNew();
		Drop(); Drop();
		W("drops ms " + sw0.ElapsedMilliseconds);
		Do("key A", "run 7");
		W("7 ms " + sw0.ElapsedMilliseconds + " " + Active("Lottery"));
		Do("run 8");
		W("15 ms " + sw0.ElapsedMilliseconds);
		W("lottery " + Active("Lottery") + " dmg " + ParticlePool.damageCount + " avail " + string.Join(",", User.availableBricks) + " price " + Active("price"));
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Do("down 0 400");
		for (int y = 400; y <= 1550; y += 150) Do("drag 0 " + y, "drag 1080 " + y, "drag 0 " + y);
		Do("up");
		W("scratch ms " + sw.ElapsedMilliseconds);
		W("dmg " + ParticlePool.damageCount);
		Do("run 2");
		W("dmg " + ParticlePool.damageCount + " scratch " + Active("scratchArea") + " confetti " + Active("confetti"));
		System.IO.File.WriteAllText("/tmp/log.txt", Log);
	}
}
