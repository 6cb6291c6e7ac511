/*
 * Checks item and projectile scripts one at a time: a test places bodies and blocks with Place,
 * sets a script's fields before starting it with Place.On, advances simulated time, and checks
 * where the object went, whether it still exists and what it recorded.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// Places a fireball body at (x, y) whose bulletMask holds only the Enemy layer's bit, in the 1
	/// &lt;&lt; layer form that Physics2D.Linecast tests, and which turns at Place.Walls.
	/// </summary>
	static BulletPlayer_Controller Fireball(float x, float y)
	{
		GameObject go = Place.Body("fireball", x, y, 0.2f);
		BulletPlayer_Controller fireball = go.AddComponent<BulletPlayer_Controller>();
		fireball.bulletMask = 1 << Scenes.Enemy;
		fireball.bulletDoiHuong = Place.Walls;
		return Place.On(fireball);
	}

	[Fact]
	public void FireballBouncesAlongTheGroundUntilAWall()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-20, 20, 0);
		Place.Block(2, 3, 1, Scenes.Brick);
		BulletPlayer_Controller fireball = Fireball(0, 0.1f);
		// Within 0.6 s it bounces above 0.25 and moves past x 0.5; by 1.5 s it has reached the
		// brick at 2 to 3 and is removed.
		Assert.True(Place.MaxY(fireball.transform, 0.6f) > 0.25f);
		Assert.True(fireball.transform.position.x > 0.5f);
		Host.Wait(1.5f);
		Assert.False(fireball);
	}

	[Fact]
	public void FireballKillsTheEnemyOrPlantUnderIt()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-20, 20, 0);
		EnemyController enemy = Place.On(Place.Enemy(TypeEnemy.Enemy1, 1));
		GameObject plant = Place.Make("plant", 4, 0.25f, Scenes.Enemy, Play.Hidden("CywZGQASKyoM"));
		Place.Box(plant, 0.5f, 0.5f, true);
		Place.On(plant.AddComponent<EnemyHoaController>());
		// Each fireball falls from 0.8 onto its target; within 0.3 s the enemy is dead, the plant
		// and both fireballs are gone, and the two kills total 400.
		BulletPlayer_Controller first = Fireball(1, 0.8f), second = Fireball(4, 0.8f);
		Host.Wait(0.3f);
		Assert.True(enemy.enemyDie);
		Assert.False(plant || first || second);
		Assert.Equal(400, GameContex.numScore);
	}

	[Fact]
	public void FireballIsRemovedByTheRemovalTags()
	{
		Play.Start();
		Play.ToLevel();
		// Each tag marks a trigger box on the fireball's spot; one frame later the fireball is
		// gone, and the marker is destroyed before the next tag.
		foreach (string tag in new[] { "BywREBspLSQnEAciJhwqPQMpNSY=", "BywREBspLSQ=", "ESYVNxgjATYUNAsy" })
		{
			GameObject marker = Place.Make("marker", 0, 0, 0, Play.Hidden(tag));
			Place.Box(marker, 1, 1, true);
			marker.SetActive(true);
			BulletPlayer_Controller fireball = Fireball(0, 0);
			Host.Wait(Host.FrameTime);
			Assert.False(fireball);
			UnityEngine.Object.Destroy(marker);
		}
	}

	[Fact]
	public void FireballIsRemovedOnItsSecondRepeatTouchOfABrick()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-20, 20, 0, Scenes.Ground, Place.BrickTag);
		BulletPlayer_Controller fireball = Fireball(0, 0.1f);
		// On ground tagged as brick the fireball survives 0.3 s of bouncing and is removed by 0.6
		// s.
		Host.Wait(0.3f);
		Assert.True(fireball);
		Host.Wait(0.3f);
		Assert.False(fireball);
	}

	[Fact]
	public void FireballOutOfViewIsRemoved()
	{
		Play.Start();
		Play.ToLevel();
		BulletPlayer_Controller fireball = Fireball(-30, -5);
		Host.Wait(3.7f);
		Assert.False(fireball);
	}

	[Fact]
	public void CoinPopsUpFallsBackAndIsRemoved()
	{
		Play.Start();
		Play.ToLevel();
		GameObject coin = Place.Make("coin", 1, 1);
		coin.AddComponent<tk2dSprite>();
		Place.On(coin.AddComponent<Item_Coin_Controller>()).typeItem = TypeItem.Coin;
		Host.Wait(0.1f);
		// By 0.1 s the coin draws at order 5; its top over the next 0.4 s is between 2.6 and 2.7,
		// and it is gone 0.3 s after that.
		Assert.Equal(5, coin.GetComponent<tk2dSprite>().SortingOrder);
		Assert.InRange(Place.MaxY(coin.transform, 0.4f), 2.6f, 2.7f);
		Host.Wait(0.3f);
		Assert.False(coin);
	}

	[Fact]
	public void FlowerRisesAndStays()
	{
		Play.Start();
		Play.ToLevel();
		GameObject flower = Place.On(Place.Make("flower", 1, 1).AddComponent<Item_Hoa_Controller>()).gameObject;
		Host.Wait(1);
		// From y 1 the flower rises to about 1.35 within a second and is still there a second
		// later.
		Assert.InRange(flower.transform.position.y, 1.35f, 1.361f);
		Host.Wait(1);
		Assert.InRange(flower.transform.position.y, 1.35f, 1.361f);
	}

	[Fact]
	public void MushroomRisesWalksAndTurnsOnRequestAndAtWalls()
	{
		Play.Start();
		Play.ToLevel();
		Brick_Item_Controller brick = Place.Block(-20, 20, 0, Scenes.Ground, Place.BrickTag).AddComponent<Brick_Item_Controller>();
		Place.Block(-3, -2, 1, Scenes.Brick);
		GameObject go = Place.Body("mushroom", 0, 0.2f, 0.4f);
		Item_Nam_Controller mushroom = go.AddComponent<Item_Nam_Controller>();
		mushroom.groundMaskBrick = Place.Walls;
		Place.On(mushroom);
		Host.Wait(Host.FrameTime);
		Assert.Same(go, brick.namOnBrick);
		// Turning it while it rises keeps x scale 1; a second later it has left namOnBrick and is
		// still rising, between 0.25 and 0.26.
		mushroom.Change_normalizedHorizontalSpeed();
		Host.Wait(1);
		Assert.Null(brick.namOnBrick);
		Assert.Equal(1, go.transform.localScale.x);
		Assert.InRange(go.transform.position.y, 0.2f + 0.05f, 0.2f + 0.06f);

		// Eleven seconds on it walks right on the ground at 0.2, recorded on the brick again; a
		// turn flips its x scale to -1 and sends it left.
		Host.Wait(11);
		Assert.True(go.transform.position.x > 0.2f);
		Assert.Equal(0.2f, go.transform.position.y, 3);
		Assert.Same(go, brick.namOnBrick);
		mushroom.Change_normalizedHorizontalSpeed();
		Assert.Equal(-1, go.transform.localScale.x);
		Host.Wait(2);
		Assert.True(go.transform.position.x < 0);
		// Walking left it meets the wall brick at -3 to -2 and turns back to x scale 1, staying
		// right of -1.8.
		Host.Wait(3);
		Assert.Equal(1, go.transform.localScale.x);
		Assert.True(go.transform.position.x > -1.8f);
	}

	[Fact]
	public void BrickForgetsTheEnemyThatLeavesIt()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-20, 0, 0);
		Brick_Item_Controller brick = Place.Block(0, 1, 0, Scenes.Ground, Place.BrickTag).AddComponent<Brick_Item_Controller>();
		EnemyController enemy = Place.On(Place.Enemy(TypeEnemy.Enemy1, 0.5f));
		// The enemy at 0.5 is recorded on the brick after one frame; by 1.5 s it has walked left
		// off the brick, which forgets it.
		Host.Wait(Host.FrameTime);
		Assert.Same(enemy.gameObject, brick.enemyOnBrick);
		Host.Wait(1.5f);
		Assert.Null(brick.enemyOnBrick);
	}

	[Fact]
	public void StarRisesThenBounces()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-20, 20, 0);
		GameObject star = Place.Body("star", 0, 0.2f, 0.4f);
		Place.On(star.AddComponent<Item_Sao_Controller>());
		// The star holds x 0 for 3.9 s, then bounces above 0.7 and passes x 1 within the second
		// that MaxY spans.
		Host.Wait(3.9f);
		Assert.Equal(0, star.transform.position.x);
		Host.Wait(0.3f);
		Assert.True(Place.MaxY(star.transform, 1) > 0.7f);
		Assert.True(star.transform.position.x > 1);
	}

	[Fact]
	public void FlagLowersToItsFoot()
	{
		Play.Start();
		Play.ToLevel();
		CotCoControler flag = Place.On(Place.Make("flag", 5, 1).AddComponent<CotCoControler>());
		flag.LaCo_MoveDown();
		// From local y 1 the flag is between 0 and 0.6 after one second and stops at its foot, -1,
		// after five.
		Host.Wait(1);
		Assert.InRange(flag.transform.localPosition.y, 0, 0.6f);
		Host.Wait(4);
		Assert.InRange(flag.transform.localPosition.y, -1.01f, -1);
	}

	[Fact]
	public void PlayerInAPipeHoldsItAndSeesTheDownButton()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		GameObject pipe = Place.Make("pipe", 0, 0);
		Place.Box(pipe, 1, 1, true);
		MatCongController matCong = pipe.AddComponent<MatCongController>();
		matCong.typeMatCong = TypeMatCong.Doc;
		Place.On(matCong);
		GameObject go = Place.Make("player", 5, 0, 0, Play.Hidden("Ey8ZIQs0"));
		Place.Box(go, 0.5f, 0.5f, false);
		PlayerController player = Place.On(go.AddComponent<PlayerController>());
		Host.Wait(Host.FrameTime);
		Assert.True(matCong.isDoc && !matCong.isNgang);
		Assert.Null(player.matCongTrigger);

		// At (0, 0.6) the player's box overlaps the pipe's, so the pipe becomes its trigger and
		// the down button shows; moved to x 2, both clear.
		go.transform.position = new Vector3(0, 0.6f);
		Host.Wait(Host.FrameTime);
		Assert.Same(pipe, player.matCongTrigger);
		Assert.True(main.btn_PlayerDown.gameObject.activeSelf);
		go.transform.position = new Vector3(2, 0.6f);
		Host.Wait(Host.FrameTime);
		Assert.Null(player.matCongTrigger);
		Assert.False(main.btn_PlayerDown.gameObject.activeSelf);
	}

	[Fact]
	public void ShieldSpinsOneWayOrTheOther()
	{
		Play.Start();
		Play.ToLevel();
		ShieldRotate clock = Place.On(Place.Make("shield", 0, 0).AddComponent<ShieldRotate>());
		ShieldRotate other = Place.Make("shield", 0, 0).AddComponent<ShieldRotate>();
		other.typeRotate = TypeRotate.AntiClock;
		Place.On(other);
		Host.Wait(1);
		// eulerAngles reads in 0 to 360, so a clockwise turn of 86 degrees in one second reads
		// 274, and the anticlockwise angle is compared with 8686 mod 360, which is 46.
		Assert.Equal(360 - 86, clock.transform.eulerAngles.z, 1);
		Assert.Equal(8686 % 360, other.transform.eulerAngles.z, 1);
	}
}
