/*
 * Tests the level-select screen. Holders for city1 to city3 are clickable boxes under per-city
 * parents, and a LevelsController is wired to named placeholder objects. Clicks through the shared
 * camera page between cities, select a level and play it. The saved unlock flags and stars decide
 * which holders show as open, locked or starred, and the aluminium needs 0, 3 and 10 decide the
 * lock message.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	Camera camera;

	public LevelSelectTests()
	{
		camera = MakeCamera("Camera");
		string[] levels = { "city1", "city2", "city3" };
		Make<LevelsList>("LevelsList").stringLevelList = levels;
	}

	/// <summary>
	/// Builds a clickable holder for the scene at (x, y), parented to a city's level group or left
	/// at the root when city is null. Each status part is a separately named object, so the asserts
	/// can tell them apart.
	/// </summary>
	LevelHolder Holder(string scene, float x, float y, Transform city)
	{
		LevelHolder holder = Button<LevelHolder>(scene, x, y);
		holder.transform.parent = city;
		holder.levelScene = scene;
		holder.levelName = scene + " name";
		holder.letterText = scene + " text";
		holder.orthoCamera = camera;
		holder.aluminiumLockedText = Make<TextMesh>(scene + " need");
		holder.lockObject = Make(scene + " lock");
		holder.levelLocked = Make(scene + " locked");
		holder.levelOpen = Make(scene + " open");
		holder.levelNumber = Make(scene + " number");
		holder.star1 = Make(scene + " star1");
		holder.star2 = Make(scene + " star2");
		holder.star3 = Make(scene + " star3");
		return holder;
	}

	LevelsController Select()
	{
		// A frame runs before the controller exists, so the LevelsList from the constructor has
		// had its first frame by then.
		Host.Frame();
		LevelsController select = Make<LevelsController>("LevelsController");
		select.orthoCamera = camera;
		// Aluminium needed per level: city1 0, city2 3, city3 10.
		select.aluminiumLevelList = new int[] { 0, 3, 10 };
		select.levelInfo = Make("Info");
		select.levelsList = Make("List");
		select.levelInfo.AddComponent<Animation>();
		select.levelsList.AddComponent<Animation>();
		select.star1 = Make("Star1");
		select.star2 = Make("Star2");
		select.star3 = Make("Star3");
		select.backButton = Button<TextMesh>("Back", 4, 3);
		select.levelName = Make<TextMesh>("Level name");
		select.levelDesc = Make<TextMesh>("Level text");
		select.backToMissions = Button<BoxCollider>("Back to missions", 2, 3).gameObject;
		select.playMission = Button<BoxCollider>("Play mission", 0, 3).gameObject;
		select.previousCity = Button<BoxCollider>("Previous", -4, 0).gameObject;
		select.nextCity = Button<BoxCollider>("Next", 4, 0).gameObject;
		select.toHideItems = Make("To hide");
		select.cityMeshes = new GameObject[] { Make("City 1 mesh"), Make("City 2 mesh") };
		select.cityMeshes[1].active = false;
		select.cityLevels = new GameObject[] { Make("City 1 levels"), Make("City 2 levels") };
		return select;
	}

	[Fact]
	public void LevelSelectPagesCitiesShowsTheSelectedLevelAndPlaysIt()
	{
		PlayerPrefs.SetInt("unlocked city1", 1);
		PlayerPrefs.SetInt("stars city1", 3);
		PlayerPrefs.SetInt("unlocked city2", 1);
		PlayerPrefs.SetInt("stars city2", 1);
		LevelsController select = Select();
		Loading();
		LevelHolder first = Holder("city1", -2, -2, select.cityLevels[0].transform);
		LevelHolder second = Holder("city2", 0, -2, select.cityLevels[0].transform);
		LevelHolder third = Holder("city3", 2, -2, select.cityLevels[1].transform);
		Host.Frames(2);
		// The saved stars are summed: 3 for city1 plus 1 for city2 gives 4.
		Assert.Equal(4, LevelsController.sumOfAluminium);
		Assert.True(first.star3.active && first.levelOpen.active && !first.lockObject.active);
		Assert.False(select.previousCity.active);

		// Paging to the second city should hide the first city's mesh and holders, and hide the
		// Next button on the last page.
		Click(camera, select.nextCity.transform);
		Assert.Equal(1, select.activeCity);
		Assert.True(select.cityMeshes[1].active && third.gameObject.active);
		Assert.False(select.cityMeshes[0].active || first.gameObject.active || select.nextCity.active);
		Assert.True(third.lockObject.active);
		// city3 needs 10, and 10 - 4 = 6 more bars.
		Assert.Equal("You need 6 more aluminium\nbars to go to the next city", third.aluminiumLockedText.text);
		Click(camera, select.previousCity.transform);
		Assert.True(first.gameObject.active);

		// Selecting city2 shows its name and text with one star lit and hides the other items;
		// Back to missions clears the selection.
		Click(camera, second);
		Assert.Same(second, LevelHolder.selectedLevel);
		Assert.Equal("city2 name", select.levelName.text);
		Assert.Equal("city2 text", select.levelDesc.text);
		Assert.True(select.star1.active && !select.star2.active && !select.toHideItems.active);
		Click(camera, select.backToMissions.transform);
		Assert.Null(LevelHolder.selectedLevel);
		Assert.True(select.toHideItems.active && select.nextCity.active);

		Click(camera, first);
		Click(camera, select.playMission.transform);
		Assert.Equal("city1", Application.loadedLevelName);
	}

	[Fact]
	public void LockedOrShortLevelsStayShutAndTheBackButtonGoesToTheRoom()
	{
		PlayerPrefs.SetInt("unlocked city2", 1);
		PlayerPrefs.SetInt("stars city1", 3);
		LevelsController select = Select();
		Loading();
		LevelHolder locked = Holder("city1", -2, -2, null);
		// city3 is marked unlocked but still lacks aluminium.
		LevelHolder short_ = Holder("city3", 2, -2, null);
		short_.unlocked = true;
		LevelHolder open = Holder("city2", 0, -2, null);
		Host.Frame();
		// Changed after the first frame, followed by a second LevelsList naming only city2. The
		// asserts expect the global list and stars read at first to stay as they were.
		PlayerPrefs.SetInt("stars city2", 3);
		Make<LevelsList>("Later list").stringLevelList = new string[] { "city2" };
		Host.Frame();
		Assert.Equal(3, GameController.globalLevelList.Length);
		Assert.Equal(0, GameController.globalLevelListStars[1]);

		Assert.True(locked.levelLocked.active && !locked.levelOpen.active && !locked.levelNumber.active);
		Assert.True(short_.levelLocked.active);
		// Only city1's 3 stars count, so 10 - 3 = 7.
		Assert.Equal("You need 7 more aluminium\nbars to go to the next city", short_.aluminiumLockedText.text);
		Assert.True(open.levelOpen.active && open.levelNumber.active && !open.star1.active);
		// Neither the locked city1 nor the short city3 may become the selected level.
		Click(camera, locked);
		Click(camera, short_);
		Assert.Null(LevelHolder.selectedLevel);
		Click(camera, select.backButton);
		Assert.Equal("room", Application.loadedLevelName);
	}
}
