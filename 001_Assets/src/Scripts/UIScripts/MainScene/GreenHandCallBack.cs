// Called back by the tutorial screens when the guided step is done.
public delegate void GreenHandCallBack();
