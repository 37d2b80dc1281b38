using UnityEngine;

// The quad bike's movement; _atv switches its user input on and off.
public class CarControl : _vehicleMovement
{
}
