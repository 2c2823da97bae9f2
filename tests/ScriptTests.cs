/*
 * Tests the smaller scripts against a fresh temporary save folder: the XML helper's save, load,
 * delete and string parsing, ClickMessage's delivery, DelayDestroy, FireBall's colour and
 * collisions, and Cell and TilePoint.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share the engine's statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test saves into a folder of its own, with the menu's statics as a new start has them.
public abstract class InSaveFolder : IDisposable
{
	/// <summary>
	/// CreateTempSubdirectory makes a new empty folder with a unique name; the field initializer
	/// runs before the constructor points the save path at it.
	/// </summary>
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	protected InSaveFolder()
	{
		Application.persistentDataPath = folder;
		Application.loadedLevelName = null;
		BattleMainMenu.isWinner = BattleMainMenu.isLoser = false;
	}

	/// <summary>
	/// xUnit calls Dispose after each test; the recursive delete removes every file the test saved.
	/// </summary>
	public void Dispose()
	{
		Directory.Delete(folder, true);
	}
}

public class ScriptTests : InSaveFolder
{
	[Fact]
	public void XmlHelperSavesAndLoadsBackFromTheSaveFolder()
	{
		BattleSystemData data = new BattleSystemData { coins = 42, pcPlayer = new PlayerBattle { name = "Me" } };
		PrisaFen.AYXmlHelper.SaveXmlData("B.dta", data);

		Assert.True(PrisaFen.AYXmlHelper.Exists("B.dta"));
		BattleSystemData loaded = PrisaFen.AYXmlHelper.LoadXmlData<BattleSystemData>("B.dta");
		Assert.Equal(42, loaded.coins);
		Assert.Equal("Me", loaded.pcPlayer.name);
		// A missing file gives false and null rather than an exception.
		Assert.False(PrisaFen.AYXmlHelper.Exists("None.dta"));
		Assert.Null(PrisaFen.AYXmlHelper.LoadXmlData<BattleSystemData>("None.dta"));
	}

	[Fact]
	public void XmlHelperLoadsFromTheFolderItIsGiven()
	{
		PrisaFen.AYXmlHelper.SaveXmlData("B.dta", new BattleSystemData { coins = 9 });

		// The two-argument load takes the folder explicitly, here the same one the save path
		// points to.
		Assert.Equal(9, PrisaFen.AYXmlHelper.LoadXmlData<BattleSystemData>(folder, "B.dta").coins);
		Assert.Null(PrisaFen.AYXmlHelper.LoadXmlData<BattleSystemData>(folder, "None.dta"));
	}

	[Fact]
	public void XmlHelperDeserializesAString()
	{
		// Only coins is in the text; the other fields keep their defaults.
		Assert.Equal(7, PrisaFen.AYXmlHelper.DeserializeString<BattleSystemData>("<BattleSystemData><coins>7</coins></BattleSystemData>").coins);
	}

	[Fact]
	public void XmlHelperSavesAFileAndDeletesIt()
	{
		PrisaFen.AYXmlHelper.SaveFile("note.txt", "hello");
		Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "note.txt")));

		PrisaFen.AYXmlHelper.Delete("note.txt");
		Assert.False(PrisaFen.AYXmlHelper.Exists("note.txt"));
	}

	[Fact]
	public void ClickMessageSendsItsMessageToALiveTargetOnly()
	{
		ClickMessage click = new GameObject("button").AddComponent<ClickMessage>();
		click.message = "LoadGame";
		// With no target nothing loads; a destroyed target, whose zero-delay Destroy sets
		// destroyAfter to 0 so it tests false, is skipped too.
		click.OnMouseDown();
		Assert.Null(Application.loadedLevelName);

		click.target = new GameObject("menu");
		click.target.AddComponent<BattleMainMenu>();
		UnityEngine.Object.Destroy(click.target);
		click.OnMouseDown();
		Assert.Null(Application.loadedLevelName);

		click.target = new GameObject("menu");
		click.target.AddComponent<BattleMainMenu>();
		click.OnMouseDown();
		// A live target holding BattleMainMenu receives LoadGame, which loads game2.
		Assert.Equal("game2", Application.loadedLevelName);
	}

	[Fact]
	public void DelayDestroyAsksForItsObjectsDestructionOnStart()
	{
		GameObject effect = new GameObject("effect");
		// The object is inactive while the component is added, so Start runs on the next
		// SetActive(true), after delayTime is set.
		effect.SetActive(false);
		effect.AddComponent<DelayDestroy>().delayTime = 0.5f;
		effect.SetActive(true);

		Assert.Equal(0.5f, effect.destroyAfter);
	}

	[Fact]
	public void FireBallTakesAColourAndIsDestroyedByAZombieOnly()
	{
		FireBall ball = new GameObject("ball").AddComponent<FireBall>();
		ParticleSystem fire = ball.gameObject.AddComponent<ParticleSystem>();
		MenuScene.Set(ball, "fire", fire);
		Color red = new Color { r = 1f, a = 1f };
		ball.SetColor(red);
		Assert.Equal(red, fire.startColor);
		Assert.True(fire.isPlaying);

		Collide(ball, "Wall");
		// A wall leaves the ball alive; a hit by a Zombie-tagged object destroys it, which turns
		// its bool conversion false.
		Assert.True(ball.gameObject);
		Collide(ball, "Zombie");
		Assert.False(ball.gameObject);
	}

	private static void Collide(FireBall ball, string tag)
	{
		// The tag decides the outcome, and the Transform is what Collision hands the ball.
		Transform other = new GameObject(tag) { tag = tag }.AddComponent<Transform>();
		// Reflection is needed because OnCollisionEnter is non-public.
		typeof(FireBall).GetMethod("OnCollisionEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Invoke(ball, new object[] { new Collision { transform = other } });
	}

	[Fact]
	public void CellStartsEmptyAndTakesARandomTileFromRedToGold()
	{
		Cell cell = new Cell();
		Assert.True(cell.IsEmpty);
		// A hundred random draws, each of which must lie from Red to Gold in the enum's order.
		for (int i = 0; i < 100; ++i)
		{
			cell.SetRandomTile(6);
			Assert.InRange(cell.cellType, Data.TileTypes.Red, Data.TileTypes.Gold);
		}
		Assert.Equal("(3, 4)", new TilePoint(3, 4).ToString());
	}
}
