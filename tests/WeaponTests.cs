using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
    [Fact]
    public void AmmoPoolsAreCappedEveryFrameAndFoundByGunOrAmmoName()
    {
        Load("CityScene");
        var weapons = Player.GetComponent<PlayerWeaponScript>();
        weapons.appendToAmmoList("Automatic Weapon", 1005);
        weapons.appendToAmmoList("Shotgun Weapon", -3);
        weapons.GetAmmoWithWeaponName("Shotgun Weapon").ammoName = "Pellets";

        Frames(1);

        Assert.Equal(999, weapons.GetAmmoWithWeaponName("Automatic Weapon").ammoCount);
        Assert.Equal(0, weapons.GetAmmoWithAmmoName("Pellets").ammoCount);
        Assert.Same(weapons.GetAmmoWithWeaponName("Shotgun Weapon"), weapons.GetAmmoWithAmmoName("Pellets"));
        Assert.Null(weapons.GetAmmoWithWeaponName("Rocket Launcher"));
        Assert.Null(weapons.GetAmmoWithAmmoName("Rockets"));
    }
}
