public enum SptiteType
{
    Ground_Solid,
    Ground_Solid_Both,
    Ground_Solid_Left,
    Ground_Solid_Right,
    Ground_Left,
    Ground_Left_Left,
    Ground_Middle,
    Ground_Right,
    Ground_Right_Right,
    Ground_SingleTopWithGround,
    Ground_SingleTopNoGroundBelow
}
