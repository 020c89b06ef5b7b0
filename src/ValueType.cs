/*
 * Value kinds INT, FLOAT and STRING are numbered 1 to 3; LENGTH is 4.
 */
using ui;
using System;

public enum ValueType
{
    NONE = 0,

    INT,
    FLOAT,
    STRING,

    LENGTH
};
