/*
 * Builds small scenes in a level and checks how enemies move, shoot, die and score: each test
 * calls Play.Start and Play.ToLevel, lays blocks with Place, sets enemy fields before Place.On,
 * then advances time with Host.Wait or Place.MaxY before its checks.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void EnemyIdlesUntilTheCameraNearsThenWalksAndTurnsAtAWall()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		Place.Block(-20, 20, 0);
		Place.Block(4, 5, 1, Scenes.Brick);
		EnemyController enemy = Place.On(Place.Enemy(TypeEnemy.Enemy1, 8));
		// With the camera at its starting place, the enemy stays idle at x 8.
		Host.Wait(1);
		Assert.Equal(8, enemy.transform.position.x);

		// With the camera at x 2 the enemy wakes and walks left to between 7 and 7.6, resting on
		// the ground at y 0.25.
		main.cameraObj.localPosition = new Vector3(2, 0);
		Host.Wait(1);
		Assert.InRange(enemy.transform.position.x, 7, 7.6f);
		Assert.Equal(0.25f, enemy.transform.position.y, 3);
		// Four seconds later it has turned at the brick placed at 4 to 5: speed positive, x scale
		// -1.
		Host.Wait(4);
		Assert.True(enemy.normalizedHorizontalSpeed > 0);
		Assert.Equal(-1, enemy.transform.localScale.x);
		Assert.True(enemy.transform.position.x > 5.25f);
	}

	[Fact]
	public void EnemyThatMayTurnTurnsAtALedge()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(4, 20, 0);
		EnemyController enemy = Place.Enemy(TypeEnemy.Enemy1, 5);
		// With enemyCanDoiHuong set, it turns at the ground's left end at 4 instead of falling
		// off.
		enemy.enemyCanDoiHuong = true;
		Place.On(enemy);
		Host.Wait(3);
		Assert.True(enemy.normalizedHorizontalSpeed > 0);
		Assert.True(enemy.transform.position.x > 4);
		Assert.Equal(0.25f, enemy.transform.position.y, 3);
	}

	[Fact]
	public void HopperHopsFromTheGround()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-20, 20, 0);
		EnemyController enemy = Place.Enemy(TypeEnemy.Enemy3, 3);
		// Hopping shows as a highest y above 1 over the two seconds that MaxY spans.
		enemy.posEnemy3FlyMax = 4;
		Place.On(enemy);
		Assert.True(Place.MaxY(enemy.transform, 2) > 1);
	}

	[Fact]
	public void EnemyOutOfViewIsMarkedDead()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-30, 20, 0);
		EnemyController left = Place.On(Place.Enemy(TypeEnemy.Enemy1, -10));
		EnemyController below = Place.On(Place.Enemy(TypeEnemy.Enemy1, 0, -5));
		EnemyController inView = Place.On(Place.Enemy(TypeEnemy.Enemy1, 3));
		// By 3.7 s the enemies left of and below the view are marked dead and the one at x 3 is
		// not; the dead one then stops moving.
		Host.Wait(3.7f);
		Assert.True(left.enemyDie && below.enemyDie);
		Assert.False(inView.enemyDie);
		float x = left.transform.position.x;
		Host.Wait(0.5f);
		Assert.Equal(x, left.transform.position.x);
	}

	[Fact]
	public void StompDeathsScoreTheirTypePlayTheirClipAndAreRemoved()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		Place.Block(-20, 20, 0);
		EnemyController walker = Place.On(Place.Enemy(TypeEnemy.Enemy1, 1));
		EnemyController hopper = Place.On(Place.Enemy(TypeEnemy.Enemy3, 3));
		Host.Wait(0.1f);
		walker.EnemyDie(true);
		hopper.EnemyDie(true);
		Assert.True(Play.Heard("enemyDie") && Play.Heard("enemyFly_Die"));
		Assert.Equal(400, GameContex.numScore);
		Assert.Equal(Play.Hidden("Ji0dNRd3HC4ZKF8ZJyod"), walker.GetComponent<tk2dSpriteAnimator>().lastClip);
		Assert.Equal(Play.Hidden("Bi0dNRd1HAcRPQ=="), hopper.GetComponent<tk2dSpriteAnimator>().lastClip);
		// A stomped walker keeps its object but loses its box and its first child; the first
		// object under Ins_Obj_Parent sits at its x.
		Assert.False(walker.GetComponent<BoxCollider2D>().enabled || walker.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(walker.transform.position.x, main.Ins_Obj_Parent.transform.GetChild(0).position.x);
		// Both bodies outlast one second and are destroyed by 1.2 s; a destroyed object tests
		// false.
		Host.Wait(1);
		Assert.True(walker && hopper);
		Host.Wait(0.2f);
		Assert.False(walker || hopper);
	}

	[Fact]
	public void ShellStopsThenIsKickedAndKillsTheEnemiesItTouches()
	{
		Play.Start();
		Play.ToLevel();
		Place.Block(-20, 20, 0);
		EnemyController shell = Place.On(Place.Enemy(TypeEnemy.Enemy2, 0));
		EnemyController other = Place.On(Place.Enemy(TypeEnemy.Enemy1, 4));
		Host.Wait(0.5f);
		// A stomp stops the shell in place and widens its child's box to 0.51.
		shell.EnemyDie(true);
		float x = shell.transform.position.x;
		Host.Wait(0.5f);
		Assert.True(shell.enemyDie);
		Assert.Equal(x, shell.transform.position.x);
		Assert.Equal(0.51f, shell.transform.GetChild(0).GetComponent<BoxCollider2D>().size.x);

		// A kick sets runSpeed to 32; within a second the shell passes x + 1 and kills the enemy
		// at 4, which falls as a non-kinematic body, scores 100 and is gone 1.2 s later.
		shell.EnemyDie(false);
		Assert.False(shell.enemyDie);
		Assert.Equal(32, shell.runSpeed);
		Host.Wait(1);
		Assert.True(shell.transform.position.x > x + 1);
		Assert.True(other.enemyDie);
		Assert.Null(other.GetComponent<Prime31.CharacterController2D>());
		Assert.False(other.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(100, GameContex.numScore);
		Host.Wait(1.2f);
		Assert.False(other);

		// A kick right after a stop leaves the shell stopped; a stomp 0.2 s later sends it moving
		// left.
		shell.EnemyDie(true);
		shell.EnemyDie(false);
		Assert.True(shell.enemyDie);
		Host.Wait(0.2f);
		shell.EnemyDie(true);
		Assert.False(shell.enemyDie);
		Assert.True(shell.normalizedHorizontalSpeed < 0);
	}

	[Fact]
	public void FlyerBobsShootsBulletsThatFlyLeftAndStopsWhenKilled()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		EnemyController Flyer()
		{
			EnemyController made = Place.Enemy(TypeEnemy.Enemy4, 3, 1);
			made.posEnemy4Min = 0.5f;
			made.posEnemy4Max = 1.5f;
			made.posEnemyShootMin = -10;
			made.posEnemyShootMax = 10;
			return Place.On(made);
		}
		EnemyController flyer = Flyer(), headHit = Flyer();
		tk2dSpriteAnimator flyerClip = flyer.GetComponent<tk2dSpriteAnimator>(), headHitClip = headHit.GetComponent<tk2dSpriteAnimator>();
		Host.Wait(2.5f);
		Assert.True(Play.Heard("soundEnemyShoot"));
		Assert.Equal(Play.Hidden("Bi0dNRdyHBAQNwEy"), flyerClip.lastClip);
		// The first bullet appears between x 2.3 and 2.4, left of the flyer at 3, and moves about
		// 1.56 to the left each second.
		Transform bullet = main.Ins_Obj_Parent.transform.GetChild(0);
		Assert.InRange(bullet.position.x, 2.3f, 2.4f);
		float bulletX = bullet.position.x;
		Host.Wait(1);
		Assert.Equal(bulletX - 1.56f, bullet.position.x, 1);
		// The flyer's highest y over three seconds stays within 0.02 of its posEnemy4Max of 1.5.
		Assert.InRange(Place.MaxY(flyer.transform, 3), 1.5f, 1.52f);

		Place.Box(Place.Make("wall", -6.5f, 1, Scenes.Ground), 1, 4, false).gameObject.SetActive(true);
		Host.Wait(2.5f);
		Assert.False(bullet);

		// Killed 0.5 s before a shot is due, and 0.1 s after one was taken.
		Host.Wait(1.5f);
		flyer.Enemy4Die();
		Assert.Equal(300, GameContex.numScore);
		Assert.True(Play.Heard("enemyFly_Die"));
		Host.Wait(0.6f);
		// Clearing the output lets the later Heard check see only what follows the head hit.
		Play.Output.Clear();
		headHit.EnemyDie_TriggerHead();
		float y = flyer.transform.position.y, headHitY = headHit.transform.position.y;
		Host.Wait(0.5f);
		Assert.Equal(y, flyer.transform.position.y);
		Assert.Equal(headHitY, headHit.transform.position.y);
		Assert.False(Play.Heard("soundEnemyShoot"));
		Assert.Equal(Play.Hidden("Bi0dNRdyHAcRPQ=="), flyerClip.lastClip);
		Assert.Equal(Play.Hidden("Bi0dNRdyHAcRPQ=="), headHitClip.lastClip);
	}

	[Fact]
	public void EnemyBulletPastTheCameraIsRemoved()
	{
		Play.Start();
		MainScene main = Play.ToLevel();
		GameObject bullet = UnityEngine.Object.Instantiate(main.bulletEnemy4, new Vector3(-9, 2), Quaternion.identity) as GameObject;
		Host.Wait(3.7f);
		Assert.False(bullet);
	}

	[Fact]
	public void PlantRisesWaitsSinksAndRisesAgainAndDiesForThreeHundred()
	{
		Play.Start();
		Play.ToLevel();
		// Seeding the random state makes the plant's timing the same on every run.
		UnityEngine.Random.InitState(1);
		GameObject go = Place.Make("plant", 2, 0);
		EnemyHoaController plant = Place.On(go.AddComponent<EnemyHoaController>());
		// Its highest y in the first four seconds is about 1.01; three seconds later it is near 0,
		// two more leave it at or below 0, and it rises past 1 within the next five.
		Assert.InRange(Place.MaxY(go.transform, 4), 1.011f, 1.02f);
		Host.Wait(3);
		Assert.InRange(go.transform.position.y, -0.01f, 0.5f);
		Host.Wait(2);
		Assert.True(go.transform.position.y <= 0);
		Assert.True(Place.MaxY(go.transform, 5) > 1);

		// A killed plant adds 300 and is gone one frame later.
		plant.EnemyHoa_Die();
		Assert.Equal(300, GameContex.numScore);
		Host.Wait(Host.FrameTime);
		Assert.False(plant);
	}
}
