// Code across the parts names the controls as ControlFactory.X under `using GarlaRex;`.
global using ControlFactory = GarlaRex.ControlFactory;
