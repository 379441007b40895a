/*
 * Drives the Lua side through a Game, whose Run executes Lua source and returns what it printed.
 * The tests cover start-up and calls by name, plus reading and assigning AppInfo's static fields
 * from Lua through its registered getters and setters. They also check that a bad assignment
 * raises a Lua error instead of changing the field. The fields are static, so each test restores
 * what it changed.
 */
using System.Linq;
using System.Reflection;
using Xunit;

public class LuaTests
{
    [Fact]
    public void StartRunsMainAndCallReachesGlobalFunctions()
    {
        var game = new Game();
        Assert.Equal($"Main\t{AppInfo.name}\t{AppInfo.versionString}\t{AppInfo.version}\t{AppInfo.ShowAd.ToString().ToLower()}\tAppInfo", game.Lines().Single());

        // The int and the string arrive as a Lua integer and a string, printed as "5" and "five".
        LuaManager.Call("RechargeSuccess", 5, "five");
        // Missing functions, plain or dotted, throw nothing: they add a message on standard error
        // and no output line.
        LuaManager.Call("NoSuchFunction", 1);
        LuaManager.Call("soap.NoSuchFunction");

        Assert.Equal("RechargeSuccess\t5\tfive", game.Lines().Last());
        Assert.Equal(2, game.Lines().Length);
        Assert.Contains("NoSuchFunction", game.Error.ToString());
        Assert.Contains("soap.NoSuchFunction", game.Error.ToString());
    }

    [Fact]
    public void LuaReadsAndAssignsEverySettingUnderItsKey()
    {
        var game = new Game();
        foreach (FieldInfo field in typeof(AppInfo).GetFields())
        {
            object old = field.GetValue(null);
            // Each field gets a different value of its own type: a bool is negated, an int gets
            // one added (2 becomes 3) and a string gets "!" appended.
            object value = old is bool ? !(bool)old : old is int ? (int)old + 1 : (object)(old + "!");
            string printed = value is bool ? value.ToString().ToLower() : value.ToString();

            // The assignment goes through the setter and the print through the getter. The C#
            // field is then checked directly.
            Assert.Equal(printed, game.Run($"AppInfo.{field.Name} = {(value is string ? $"'{value}'" : printed)} print(AppInfo.{field.Name})").Single());
            Assert.Equal(value, field.GetValue(null));
            // The old value is put back, because the field is static and the other tests read it.
            field.SetValue(null, old);
        }
    }

    [Fact]
    public void InstancesShareTheSettingsAndPrintTheirClass()
    {
        var game = new Game();
        // Assigning through an instance writes the same static field, so a.version and
        // AppInfo.version both read 7.
        Assert.Equal("AppInfo\t7\t7\ttrue", game.Run("local a = AppInfo.New() a.version = 7 print(tostring(a), a.version, AppInfo.version, a.name == AppInfo.name)").Single());
        Assert.Equal(7, AppInfo.version);
        AppInfo.version = 2;
    }

    [Fact]
    public void WrongArgumentsRaiseLuaErrorsAndKeepTheSetting()
    {
        var game = new Game();
        AppInfo.version = 2;
        string name = AppInfo.name;

        Assert.StartsWith("false\tinvalid arguments to ctor method: AppInfo.New", game.Run("print(pcall(AppInfo.New, nil))").Single());
        // The value is argument #2 because the setter is called with the table first and the value
        // second.
        Assert.Matches("^false\t.*bad argument #2 \\(boolean expected, got number\\)$", game.Run("print(pcall(function() AppInfo.ShowAd = 1 end))").Single());
        Assert.Matches("^false\t.*string expected, got table", game.Run("print(pcall(function() AppInfo.name = {} end))").Single());
        Assert.Matches("^false\t.*number expected, got string", game.Run("print(pcall(function() AppInfo.version = 'x' end))").Single());
        // A key with no setter is rejected by the class's __newindex.
        Assert.Matches("^false\t.*unknown.*does not exist", game.Run("print(pcall(function() AppInfo.unknown = 1 end))").Single());
        Assert.True(AppInfo.ShowAd);
        Assert.Equal(name, AppInfo.name);
        Assert.Equal(2, AppInfo.version);

        // A fractional number is accepted and stored truncated: 3.9 becomes 3.
        game.Run("AppInfo.version = 3.9");
        Assert.Equal(3, AppInfo.version);
        AppInfo.version = 2;
    }
}
