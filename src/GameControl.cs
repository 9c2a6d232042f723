/*
 * Runs a tap-to-jump level of twenty segments, where each jump button calls Jump with a step of 1,
 * 2 or 3. A segment of length n is n - 1 random obstacles followed by one water tile, so a press
 * that matches jumpSequence always lands on water. On a match, Jump spawns tiles ahead and tweens
 * this object forward. A wrong press flags the struck obstacle type's animEnabled and starts the
 * ending coroutine, which Update finishes by sliding backover down and growing the defeat sign.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {

	public Anchor anchor;
	public Boat boat;
	public Tree tree;
	public Shone shone;
	public Water water;
	public GameObject end;
	public Transform pointLeft;
	public Transform pointRight;
	public Transform stop;

	int[] jumpSequence;//每段的长度（1~3），玩家需要按对应的按钮
	int obstacleType;
	int segmentIndex;
	int tilesLeft;
	int jumpIndex;
	int tileIndex;
	int playerTile;
	public static float distance;
	float nextTime;

	public Transform jump_1;
	public Transform jump_2;
	public Transform jump_3;
	public static bool Isjump_1;
	public static bool Isjump_2;
	public static bool Isjump_3;
	public static Vector3 TimePosition;

	public Transform backover;
	bool isPlaying;
	public Transform defeat;
	bool showDefeat;
	float defeatScale;
	int[] tileTypes = new int[100];//每格上的物体：1锚 2船 3椰子树 4石头 5水

	void Start ()
	{
		defeat.renderer.enabled = false;
		showDefeat = false;
		defeatScale = 0f;
		stop.collider.enabled = true;
		Sound.Instance.GamebackSound();
		isPlaying = true;
		Isjump_1 = false;
		Isjump_2 = false;
		Isjump_3 = false;

		anchor.CreatePool();
		boat.CreatePool();
		tree.CreatePool();
		shone.CreatePool();
		water.CreatePool();

		// One tile width, since 4.5 tiles fit between pointLeft and pointRight; it is static so
		// the obstacle scripts can measure their offset from the player.
		distance = (pointRight.position.x - pointLeft.position.x) / 4.5f;

		jumpSequence = new int[23];
		jumpSequence[0] = Random.Range(1, 4);
		// Entries 0 to 21 are filled and entry 22 stays 0. A 1 is always followed by a 3, a 2 by a
		// 2 or 3, and a 3 by anything.
		for (int i = 1; i < 22; i++)
		{
			if (jumpSequence[i - 1] == 1)
			{
				jumpSequence[i] = 3;
			}
			if (jumpSequence[i - 1] == 2)
			{
				jumpSequence[i] = Random.Range(2, 4);
			}
			if (jumpSequence[i - 1] == 3)
			{
				jumpSequence[i] = Random.Range(1, 4);
			}
		}

		nextTime = 0f;
		jumpIndex = -1;
		tileIndex = 1;
		playerTile = 0;
		// tilesLeft holds how many tiles of the current segment are still to be spawned.
		tilesLeft = jumpSequence[0];
		segmentIndex = 1;

		// Tile 0, where the player starts, is water, and tiles 1 to 5 follow, so tiles up to
		// playerTile + 5 exist.
		PlaceAt(water.Spawn().gameObject, 0.5f, 0.55f, 4.1f);

		for (int i = 1; i < 6; i++)
		{
			SpawnTile(0.5f + i);
		}

		if (PlayerPrefs.GetInt("voice") == 1)
		{
			Sound.Instance.SoundSource.Play();
			Sound.Instance.SoundSource1.Play();
		}
		if (PlayerPrefs.GetInt("voice") == -1)
		{
			Sound.Instance.SoundSource.Stop();
			Sound.Instance.SoundSource1.Stop();
		}
	}

	void PlaceAt(GameObject obj, float offset, float extraX, float y)
	{
		obj.transform.localPosition = new Vector3(transform.localPosition.x + offset * distance + extraX, y, -0.2f);
	}

	void PlaceAt(GameObject obj, float offset)
	{
		obj.transform.localPosition = new Vector3(transform.localPosition.x + offset * distance, 4f, -0.2f);
	}

	/// <summary>
	/// Places the next tile offset tiles ahead of this object's current x and records its type at
	/// tileIndex. For a segment of 3, successive calls bring tilesLeft to 2, 1 and 0: two random
	/// obstacles, then water, which reloads tilesLeft from the next segment.
	/// </summary>
	void SpawnTile(float offset)
	{
		tilesLeft--;
		if (tilesLeft > 0)
		{
			obstacleType = Random.Range(1, 5);
			tileTypes[tileIndex] = obstacleType;
			if (obstacleType == 1)
			{
				PlaceAt(anchor.Spawn().gameObject, offset);
			}
			if (obstacleType == 2)
			{
				PlaceAt(boat.Spawn().gameObject, offset);
			}
			if (obstacleType == 3)
			{
				PlaceAt(tree.Spawn().gameObject, offset);
			}
			if (obstacleType == 4)
			{
				PlaceAt(shone.Spawn().gameObject, offset);
			}
		}
		// After the 20th water tile, no further segment is started, so tilesLeft goes negative
		// and any later calls place nothing.
		if (tilesLeft == 0 && segmentIndex != 20)
		{
			tileTypes[tileIndex] = 5;
			PlaceAt(water.Spawn().gameObject, offset, 0.55f, 4.1f);
			tilesLeft = jumpSequence[segmentIndex++];
		}
		// The final segment ends in the finish object with two stones after it, so those tiles are
		// marked 4.
		if (tilesLeft == 0 && segmentIndex == 20)
		{
			tileTypes[tileIndex] = 5;
			tileTypes[tileIndex + 1] = 4;
			tileTypes[tileIndex + 2] = 4;
			GameObject finish = Instantiate(end) as GameObject;
			PlaceAt(finish, offset);
			PlaceAt(shone.Spawn().gameObject, offset + 1f);
			PlaceAt(shone.Spawn().gameObject, offset + 2f);
		}
		tileIndex++;
	}

	void DisableJumpButtons()
	{
		jump_1.collider.enabled = false;
		jump_2.collider.enabled = false;
		jump_3.collider.enabled = false;
	}

	void MoveBy(float move)
	{
		iTween.MoveAdd(gameObject, iTween.Hash("x", move, "time", 0.3f, "easetype", iTween.EaseType.linear));
	}

	void OneClick()
	{
		Jump(1);
	}

	void TwoClick()
	{
		Jump(2);
	}

	void ThreeClick()
	{
		Jump(3);
	}

	void Jump(int step)
	{
		// The 0.35 s lockout outlasts the 0.3 s MoveBy tween, so the next press places tiles from
		// a settled position.
		if (Time.time <= nextTime)
		{
			return;
		}

		Sound.Instance.JumpUpSound();
		playerTile += step;
		jumpIndex++;
		if (step == 1)
		{
			Isjump_1 = true;
		}
		else if (step == 2)
		{
			Isjump_2 = true;
		}
		else
		{
			Isjump_3 = true;
		}

		// jumpIndex counts jumps. It must advance once per press so it stays in step with
		// jumpSequence.
		if (jumpSequence[jumpIndex] == step)
		{
			if (jumpIndex == 19)
			{
				Sound.Instance.SoundSource1.Stop();
				ButtonControl.isVictory = true;
				DisableJumpButtons();
			}
			nextTime = Time.time + 0.35f;
			// Placing at 6.5 + i before the tween moves this object keeps the tile at playerTile +
			// 5 the furthest one spawned.
			for (int i = 0; i < step; i++)
			{
				SpawnTile(6.5f + i);
			}
			if (!ButtonControl.isVictory)
			{
				MoveBy(distance * step);
			}
			else if (step > 1)
			{
				MoveBy(distance * (step - 1));
			}
		}
		else
		{
			ButtonControl.IsGameOver = true;
			DisableJumpButtons();
			// playerTile now indexes the tile landed on; water (5) or an unset tile (0) starts no
			// animation.
			if (tileTypes[playerTile] == 1)
			{
				Anchor.animEnabled = true;
			}
			if (tileTypes[playerTile] == 2)
			{
				Boat.animEnabled = true;
			}
			if (tileTypes[playerTile] == 3)
			{
				Tree.animEnabled = true;
			}
			if (tileTypes[playerTile] == 4)
			{
				Shone.animEnabled = true;
			}
			// Moving step - 1 tiles leaves the struck tile 1.5 × distance ahead, the window the
			// obstacle scripts test: after a wrong 3 from tile 4 the object sits at tile 6 and the
			// obstacle at tile 7 lies at 7.5 - 6 = 1.5 tiles.
			if (step > 1)
			{
				MoveBy(distance * (step - 1));
			}
			StartCoroutine("ending");
		}
	}

	/// <summary>
	/// Takes about two seconds; clearing isPlaying hands the backover slide to Update, and the
	/// defeat sign starts at scale 0 for Update to grow.
	/// </summary>
	IEnumerator ending()
	{
		stop.collider.enabled = false;
		Sound.Instance.SoundSource1.Stop();
		yield return new WaitForSeconds(0.3f);
		Sound.Instance.MissSound();
		yield return new WaitForSeconds(0.2f);
		backover.transform.localPosition = new Vector3(pointLeft.position.x, 12f, -0.6f);
		yield return new WaitForSeconds(1f);
		isPlaying = false;
		Sound.Instance.ResultbackSound();
		yield return new WaitForSeconds(0.5f);
		showDefeat = true;
		defeat.renderer.enabled = true;
		defeat.localScale = new Vector3(0f, 0f, 0f);
	}

	void Update ()
	{
		TimePosition = transform.localPosition;
		if (!isPlaying)
		{
			if (backover.transform.localPosition.y > pointLeft.position.y)
			{
				backover.Translate(Vector3.down * 24f * Time.deltaTime);
			}
		}
		if (showDefeat)
		{
			// Grows 0.07 per frame; on the 22nd frame it passes 1.5 (0.07 × 22 = 1.54) and is then
			// held at 1.
			if (defeatScale < 1.5f)
			{
				defeatScale += 0.07f;
				defeat.localScale = new Vector3(defeatScale, defeatScale, defeatScale);
			}
			if (defeatScale >= 1.5f)
			{
				defeat.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}
}
