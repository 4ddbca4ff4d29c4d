/*
 * Callback signature that takes a single JSONNode argument and returns nothing.
 */
using LitJson;

public delegate void Fn(JSONNode args);
