/*
 * Drives trigger messages into components on a soap object and a wall collider tagged "Finish". It
 * checks both the Lua calls they make, which carry the other object's tag and name, and the hiding
 * of the soap. Only the first test starts a Game, since hiding is checked on activeSelf alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
    private readonly GameObject soap = new GameObject("soap") { tag = "soap" };
    private readonly Collider2D wall = new GameObject("wall") { tag = "Finish" }.AddComponent<Collider2D>();

    [Fact]
    public void TriggersCallTheLuaTableNamedAfterTheObject()
    {
        var game = new Game();
        soap.AddComponent<CFCollisionController>();
        // Each of the three triggers reaches the soap table's matching Lua function with "Finish"
        // and "wall".
        soap.SendMessage("OnTriggerEnter2D", wall);
        soap.SendMessage("OnTriggerStay2D", wall);
        soap.SendMessage("OnTriggerExit2D", wall);
        Assert.Equal(new[] { "soap.OnTriggerEnter\tFinish\twall", "soap.OnTriggerStay\tFinish\twall", "soap.OnTriggerExit\tFinish\twall" }, game.Lines().Skip(1));
    }

    [Fact]
    public void SoapThatMeetsTheWallIsHidden()
    {
        soap.AddComponent<ColliderController>();
        // A collider with the default tag "Untagged" leaves the soap active.
        soap.SendMessage("OnTriggerEnter2D", new GameObject("stone").AddComponent<Collider2D>());
        Assert.True(soap.activeSelf);
        soap.SendMessage("OnTriggerEnter2D", wall);
        Assert.False(soap.activeSelf);

        // The same component on a Player-tagged object leaves it active when it meets the wall.
        var player = new GameObject("player") { tag = "Player" };
        player.AddComponent<ColliderController>();
        player.SendMessage("OnTriggerEnter2D", wall);
        Assert.True(player.activeSelf);
    }
}
