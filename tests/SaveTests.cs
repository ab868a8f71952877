/*
 * Checks the storage layers: ES2 tagged keys and deletion, AudioClip round trips, GameData through
 * savedataManager and its Crypto, the stage table read through databaseManager, the parsing of a
 * stageDBRow, and how stepDatas keeps the best records and sums the stars. A "file?tag=name" key
 * holds several values in one file, so deleting the file name removes all of its tags.
 */
using System;
using System.IO;
using System.Linq;
using Google2u;
using UnityEngine;
using Xunit;

public class SaveTests : HostTest {

    [Fact]
    public void SaveStoreKeepsTaggedValuesAndDeletesATagOrAFile() {
        // Init runs before the first save.
        ES2Init.Init();
        ES2.Save<int>(3, "heartData");
        ES2.Save(new[] { 5, 0, 7 }, "saveData?tag=stage1stepDatas");
        ES2.Save(new[] { 1, 2 }, "saveData?tag=stage1rateDatas");
        ES2.Save(new[] { .2f, .9f }, "monsterWorksSettings");

        Assert.Equal(3, ES2.Load<int>("heartData"));
        Assert.Equal(new[] { 5, 0, 7 }, ES2.LoadArray<int>("saveData?tag=stage1stepDatas"));
        Assert.Equal(new[] { .2f, .9f }, ES2.LoadArray<float>("monsterWorksSettings"));
        Assert.False(ES2.Exists("flagData?tag=chat0"));

        // Deleting one tag leaves the other tags of the same file.
        ES2.Delete("saveData?tag=stage1rateDatas");
        Assert.False(ES2.Exists("saveData?tag=stage1rateDatas"));
        Assert.Equal(new[] { 5, 0, 7 }, ES2.LoadArray<int>("saveData?tag=stage1stepDatas"));
        // Deleting the bare file name removes every tag in it, while keys in other files such as
        // heartData stay.
        ES2.Delete("saveData");
        Assert.False(ES2.Exists("saveData?tag=stage1stepDatas"));
        Assert.True(ES2.Exists("heartData"));
    }

    [Fact]
    public void AudioClipLoadsBackWithItsSamples() {
        // 3 samples per channel over 2 channels make 6 interleaved floats, which is why both
        // arrays hold 6.
        AudioClip clip = AudioClip.Create("jump", 3, 2, 22050, false);
        float[] samples = { .1f, .2f, .3f, .4f, .5f, .6f };
        clip.SetData(samples, 0);
        ES2.Save(clip, "sounds?tag=jump");

        AudioClip loaded = ES2.Load<AudioClip>("sounds?tag=jump");
        float[] data = new float[6];
        loaded.GetData(data, 0);
        Assert.Equal(("jump", 3, 2, 22050), (loaded.name, loaded.samples, loaded.channels, loaded.frequency));
        Assert.Equal(samples, data);
    }

    [Fact]
    public void GameDataSavesToItsFileAndCryptoGivesBackWhatItWasGiven() {
        GameData gd = new GameData();
        // The arguments go in the order stageLv, stageNum, stepNum and ratingNum, which the tuple
        // compare below relies on.
        gd.setParams(2, 5, 14, 3);
        savedataManager.saveData(gd);
        GameData loaded = savedataManager.loadData<GameData>();

        Assert.True(File.Exists(Path.Combine(saves, savedataManager.fileName)));
        Assert.Equal((2, 5, 14, 3), (loaded.stageLv, loaded.stageNum, loaded.stepNum, loaded.ratingNum));
        string json = "{\"stageLv\":2,\"stageNum\":5}";
        // The encrypted text differs from the input, and decrypting gives it back, Japanese text
        // included.
        Assert.NotEqual(json, Crypto.Encrypt(json));
        Assert.Equal(json, Crypto.Decrypt(Crypto.Encrypt(json)));
        Assert.Equal("ハート", Crypto.Decrypt(Crypto.Encrypt("ハート")));
    }

    [Fact]
    public void StageTableGivesEveryStageAPlayableGridAndStepLimits() {
        // Level 1 has two rows and levels 2 to 5 have one each.
        Assert.Equal(new[] { 2, 1, 1, 1, 1 }, Enumerable.Range(1, 5).Select(lv => stageDB.Instance.Rows.Count(r => r._stageLv == lv)));
        foreach (stageDBRow row in stageDB.Instance.Rows) {
            string info, floor, obj;
            int rate1, rate2, rate3;
            databaseManager.Instance.getStageData(row._stageLv, row._stageNum, out info, out floor, out obj);
            databaseManager.Instance.getRating(row._stageLv, row._stageNum, out rate1, out rate2, out rate3);
            Assert.NotEmpty(info);
            // A row's limits fall as the star count rises: rate3 < rate2 < rate1.
            Assert.True(rate3 < rate2 && rate2 < rate1);
            // Each grid is 10 rows split by ':' with cells split by ',', so a valid stage has 100
            // floor cells and 100 object cells.
            int[] floorCells = floor.Split(':', ',').Select(int.Parse).ToArray();
            int[] objectCells = obj.Split(':', ',').Select(int.Parse).ToArray();
            Assert.Equal(10, floor.Split(':').Length);
            Assert.Equal((100, 100), (floorCells.Length, objectCells.Length));
            // Exactly one object cell is above 900, and the floor cells equal to 3 match the
            // object cells from 1 to 900 in count.
            Assert.Equal(1, objectCells.Count(c => c > 900));
            Assert.Equal(floorCells.Count(c => c == 3), objectCells.Count(c => c > 0 && c <= 900));
        }
        databaseManager.Instance.getStageData(1, 1, out string description, out _, out _);
        Assert.Equal("ブロックをゴールに押そう。", description);
    }

    [Fact]
    public void RowColumnThatIsNoNumberLogsTheErrorAndReadsZero() {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // The console is redirected only while the row is built, so the conversion message can be
        // read, and it is put back before any assert can throw.
        Console.SetOut(log);
        // The row name "id" is not a column; the data columns start at "1", so index 6 is "
        // img\r\n".
        stageDBRow row = new stageDBRow("id", "1", "2", "3", "1,200", "(5)", "five", " img\r\n", "d", "f", "o");
        Console.SetOut(console);

        // "1,200" reads as 1200 with the thousands separator, "(5)" as -5, and "five" fails and
        // falls back to 0.
        Assert.Equal((1, 2, 3, 1200, -5, 0), (row._index, row._stageLv, row._stageNum, row._rate1, row._rate2, row._rate3));
        Assert.Equal("img", row.GetStringDataByIndex(6));
        // The string form gives the parsed 0, not the raw text.
        Assert.Equal("0", row.GetStringData("rate3"));
        Assert.Contains("Failed To Convert _rate3 string: five to int", log.ToString());
    }

    [Fact]
    public void SetStepDataKeepsTheBetterRecordAndSavesBothArrays() {
        stepDatas sd = ScriptableObject.CreateInstance<stepDatas>();
        // true means a new record; only a smaller step count counts, so an equal 7 with rate 3 is
        // refused, and 9 is refused as well.
        Assert.True(sd.setStepData(2, 1, 10, 1));
        Assert.True(sd.setStepData(2, 1, 7, 2));
        Assert.False(sd.setStepData(2, 1, 7, 3));
        Assert.False(sd.setStepData(2, 1, 9, 1));

        // Stage 1 maps to index 0, and both the step and the rate arrays are saved under their
        // level's tags.
        Assert.Equal((7, 2), (sd.stage2Steps[0], sd.stage2Rates[0]));
        Assert.Equal(7, ES2.LoadArray<int>("saveData?tag=stage2stepDatas")[0]);
        Assert.Equal(2, ES2.LoadArray<int>("saveData?tag=stage2rateDatas")[0]);
    }

    [Fact]
    public void CheckTotalStarNumSumsTheRatesOfEveryLevel() {
        stepDatas sd = ScriptableObject.CreateInstance<stepDatas>();
        sd.stage1Rates[0] = 3;
        sd.stage3Rates[5] = 3;
        sd.stage5Rates[23] = 1;
        // checkTotalStarNum does the sum that getTotalStarNum returns; here 3 + 3 + 1 = 7 across
        // three levels.
        sd.checkTotalStarNum();
        Assert.Equal(7, sd.getTotalStarNum());
    }
}
