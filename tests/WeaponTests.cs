/*
 * Drives a hero rig through the scene host to check weapon firing: each test selects a slot,
 * attacks, advances simulated time with Host.Run, then reads the ammo text, the weapon animator's
 * triggers and HeroRig.Out counts for "Shot" and "Flame".
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Scene
{
    [Fact]
    public void FirearmFiresItsBurstFromThePoolsAndCountsDown()
    {
        HeroRig rig = new HeroRig();
        Host.Run(0.1f);
        rig.hero.Select(4);
        Assert.Equal("60", Text(rig.ammo));
        rig.hero.Attack();
        // One attack spends three rounds, 60 to 57, matching the three shots counted below.
        Assert.Equal("57", Text(rig.ammo));
        Assert.Contains("attack", rig.weapon.animator.triggers);
        Host.Run(0.25f);
        Assert.Equal(3, HeroRig.Out("Shot"));
        Assert.Equal(3, HeroRig.Out("Flame"));
        rig.hero.Attack();
        // Ammo stays at 57, so an attack 0.25 s after the first spends nothing.
        Assert.Equal("57", Text(rig.ammo));
        Host.Run(1f);
        // After another second, none of the shots are still out.
        Assert.Equal(0, HeroRig.Out("Shot"));
        rig.hero.Attack();
        Assert.Equal("54", Text(rig.ammo));
    }

    [Fact]
    public void EmptyGunFiresNothingAndHandWeaponSwingsWithoutRounds()
    {
        HeroRig rig = new HeroRig();
        Host.Run(0.1f);
        rig.hero.Select(8);
        for (int i = 0; i < 8; i++) { rig.hero.Attack(); Host.Run(1.05f); }
        // Eight three-round bursts leave 2, so this slot begins at 26.
        Assert.Equal("2", Text(rig.ammo));
        rig.hero.Attack();
        // The next attack spends the 2 rounds left rather than refusing to fire.
        Assert.Equal("0", Text(rig.ammo));
        Host.Run(1.05f);
        rig.hero.Attack();
        Host.Run(0.1f);
        // With 0 rounds the attack puts no shots out.
        Assert.Equal(0, HeroRig.Out("Shot"));
        Assert.Equal("0", Text(rig.ammo));

        rig.hero.Select(0);
        // Slot 0 shows "&" in place of a round count, yet its attack still adds the "attack"
        // trigger.
        Assert.Equal("&", Text(rig.ammo));
        int swings = rig.weapon.animator.triggers.Count;
        rig.hero.Attack();
        Assert.Equal(swings + 1, rig.weapon.animator.triggers.Count);
        Assert.Equal("attack", rig.weapon.animator.triggers[swings]);
        Host.Run(0.5f);
        Assert.Equal(0, HeroRig.Out("Shot"));
        rig.hero.Select(4);
        // Slot 4 still reads 60, so spending rounds in slot 8 left it untouched.
        Assert.Equal("60", Text(rig.ammo));
    }
}
