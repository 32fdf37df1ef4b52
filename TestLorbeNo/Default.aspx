<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="TestLorbeNo._Default" %>
<%@ Register Assembly="LorbeNo" Namespace="LorbeNo" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>LorbeNo</title>
</head>
<body>
    <form id="form1" runat="server">
        <cc1:PieCharts ID="PieCharts1" runat="server" Title="2012年12月19日搜索引擎使用比较图(日)"
            JsDataSource="百度,6517 搜搜,2128 搜狗,2337 有道,2413 谷歌,1406 必应,1501" />
        <cc1:PieCharts ID="PieCharts2" runat="server" />
        <div id="binddiv" runat="server"></div>
        <cc1:LineCharts ID="LineCharts1" runat="server" />
        <cc1:BarCharts ID="BarCharts1" runat="server" />
        <cc1:LineCharts ID="LineCharts2" runat="server" />
        <cc1:LineCharts ID="LineCharts3" runat="server" />
        <cc1:BarCharts ID="BarCharts2" runat="server" />
        <cc1:BarCharts ID="BarCharts3" runat="server" />
    </form>
</body>
</html>
