/*
 * Holds the three cars on sale and the selected one. The selection starts at the first car with
 * its stored colour, and the next and previous calls step through the list with wrap-around.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager : Single<CarManager>
{
    public List<Car> cars = new List<Car>
    {
        new Car("Car1", 0, 140, 5, 10, 5),
        new Car("Car2", 10000, 160, 6, 12, 6),
        new Car("Car3", 20000, 180, 7, 14, 7)
    };

    public Car currentCar;

    public Color currentColor;

    public CarManager()
    {
        currentCar = cars[0];
        currentColor = currentCar.color;
    }

    public Car GetNextCar()
    {
        currentCar = cars[(cars.IndexOf(currentCar) + 1) % cars.Count];
        return currentCar;
    }

    public Car GetPreCar()
    {
        // Count is added before subtracting so the index never goes negative: from index 0 with 3
        // cars, (0+3-1)%3 = 2, the last car.
        currentCar = cars[(cars.IndexOf(currentCar) + cars.Count - 1) % cars.Count];
        return currentCar;
    }
}
