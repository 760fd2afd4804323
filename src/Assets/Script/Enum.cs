/*
 * Declares the game's enumerations: camera views, button events of the car and fail screens, car
 * grades, item kinds, game states, trigger sides, flare signs, AI kinds and input sources.
 */
using UnityEngine;

/// <summary>
/// 声明所有的语义
/// </summary>
public enum CameraType
{
    Left, Right, Center, Back , Forward
}



public enum CarsViewEvent
{
    /// <summary>
    /// Members take integers from zero in declaration order, so inserting or reordering one changes
    /// the value of every later member.
    /// </summary>
    Back, Play, Rate, Unlock, PreCar, NextCar,BuyCar,
    Share, Color, UpSpeed, UpFuel, UpBrake, UpAcc, FreeCoins, Rank,Level,Set,
    Car1,Car2,Car3,
    BuyCar2,
    BuyCar3
}



public enum CarLevel
{
    A, B, S
}


public enum FailViewEvent
{
    Restart, Menu

}




public enum ItemType
{
    Ring, Mirror, Spoiler
}
public enum GameState
{
    HOME, CARSSELECT, PAUSE, OVER, PLAY,LEVEL
}








public enum Way
{
    One, Two, Three, Foure
}


public enum TriggerType
{
    Front, Back
}







public enum FlareType
{
    Negative,Positive
}


public enum AIType
{
    Vertical,Chanage
}



public enum InputType
{
    Keyboard, Mobile
}
