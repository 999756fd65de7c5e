/*
 * Drives the chapter scene through right clicks, choice buttons and restarts, and checks the line
 * bubbles, backgrounds, music and saved progress keys it leaves behind. The helpers treat the last
 * child of chapter/story as the newest line, so every check on Line or Shown sees only the most
 * recent bubble. Each test starts from its own seeded save values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ChapterTests
{
    static Transform Story => GameObject.Find("chapter/story").transform;
    /// <summary>
    /// Each advance appends a child to the story, so the last child is the newest bubble; on an
    /// empty story this index is -1 and the list indexer throws.
    /// </summary>
    static Transform Line => Story.GetChild(Story.childCount - 1);
    static string Shown => Line.Find("Text").GetComponent<Text>().text;
    static void Right() => Tap(1);

    [Fact]
    public void Reading_shows_the_chapter_and_each_right_click_the_next_line_in_its_bubble()
    {
        Begin("game", ("对话数", 2), ("对话ID1", 111), ("对话ID2", 112));
        Assert.Equal(("chpater1", "ground25", "bg6"), (Get<Image>("chapter/head").sprite.name, Get<SpriteRenderer>("bg").sprite.name, Get<AudioSource>("chapter").clip.name));
        Right();
        Assert.Equal(("lead(Clone)", "男孩", "开学第一天，我推开了教室的门。"), (Line.name, Line.Find("Name").GetComponent<Text>().text, Shown));
        Right();
        Assert.Equal(("aside(Clone)", "ground27", "bg7"), (Line.name, Get<SpriteRenderer>("bg").sprite.name, Get<AudioSource>("chapter").clip.name));
        Right();
        Assert.Equal("role(Clone)", Line.name);
        // A press held for 1.2 seconds and then released must add no line. The story still holds
        // only the three bubbles from the three right clicks.
        Host.Press(1);
        Host.Run(1.2);
        Host.Release(1);
        Host.Run(0.5);
        Assert.Equal(3, Story.childCount);
    }

    [Fact]
    public void A_choice_goes_on_to_its_line_and_the_missing_clue_takes_jump_B()
    {
        Begin("game");
        // Four right clicks reach the choice row, whose two buttons are then checked by their
        // labels.
        for (int i = 0; i < 4; i++) Right();
        Assert.Equal(("一起去", "下次吧"), (Text("chapter/change_button/Change1/Text"), Text("chapter/change_button/Change2/Text")));
        Click("chapter/change_button/Change2");
        Assert.Null(GameObject.Find("chapter/change_button"));
        Assert.Equal("那好吧，下次再说。", Shown);
        Right();
        // Choosing the second option stored no clue, so after the restart the next click takes the
        // jump B line.
        Restart("game");
        Right();
        Assert.Equal("今天还是一个人回家吧。", Shown);
    }

    [Fact]
    public void Unlocks_and_clues_are_recorded_pick_the_jump_and_the_chapter_resumes()
    {
        Begin("game");
        for (int i = 0; i < 4; i++) Right();
        Click("chapter/change_button/Change1");
        Assert.Equal((2, 1, 5, 1), (PlayerPrefs.GetInt("解锁数值0"), PlayerPrefs.GetInt("解锁"), PlayerPrefs.GetInt("章节线索数值0"), PlayerPrefs.GetInt("章节线索")));
        // The restart replays the five recorded lines and lands on the chosen option's line with
        // its background restored.
        Restart("game");
        Assert.Equal((5, "好啊，我们走吧！", "ground26"), (Story.childCount, Shown, Get<SpriteRenderer>("bg").sprite.name));
        Right();
        Right();
        Assert.Equal("今天谢谢你陪我。", Shown);
        Assert.Equal((2, 3, 2), (PlayerPrefs.GetInt("解锁数值0"), PlayerPrefs.GetInt("解锁数值1"), PlayerPrefs.GetInt("解锁")));
    }

    [Fact]
    public void The_end_clears_the_chapters_progress_and_loads_main_after_2_seconds()
    {
        Begin("game", ("章节对话数", 1), ("章节对话ID0", 109), ("章节线索", 1), ("章节线索数值0", 5), ("对话数", 1), ("对话ID1", 111), ("线索", 1), ("线索数值0", 7));
        Right();
        Assert.Equal("第一章·完", Shown);
        Assert.False(PlayerPrefs.HasKey("章节对话数") || PlayerPrefs.HasKey("章节线索") || PlayerPrefs.HasKey("章节线索数值0"));
        Assert.Equal((111, 7), (PlayerPrefs.GetInt("对话ID1"), PlayerPrefs.GetInt("线索数值0")));
        // The scene is still game 0.5 seconds after the last line and is main by 1.1 seconds.
        Host.Run(0.5);
        Assert.Equal("game", Host.scene);
        Host.Run(0.6);
        Assert.Equal("main", Host.scene);
    }

    [Fact]
    public void A_save_point_shows_and_stores_the_line_where_the_chapter_stands()
    {
        Begin("game");
        Click("chapter/p_storage/frame2");
        Assert.Equal("开学第一天，我推开了教室的门。", Text("chapter/p_storage/frame2/show/word"));
        Assert.Equal("开学第一天，我推开了教室的门。", PlayerPrefs.GetString("存储点文字2"));
    }
}
