// Tree and field (with crop) rows of the capture pages CaptureAgri, CaptureClaims and
// EditTreesFields. Every row posts the same names (trees1, numtrees1, ...), so the page reads
// each column as one comma-separated list, a row's values at the same place in every list.
// The choices come from the "|"-separated names the page puts in its hidden boxes (ids jstree,
// jstproj, jsown, jsproj, jscrop); the first name is the prompt and posts 0 ("none").
// CheckId warnings and the lists of CaptureClaimer come from here too.
// A page holds a table with id "treerows" and/or "fieldrows" (a header row first) and loads
// this script after it; each table starts with one row.

function fillList(list, boxId) {
    var names = document.getElementById(boxId).value.split('|');
    for (var i = 0; i < names.length; i++) {
        if (names[i] == '') continue;
        var o = document.createElement('option');
        o.text = names[i];
        o.value = i == 0 ? '0' : names[i];
        list.appendChild(o);
    }
}

function listCell(row, name, boxId) {
    var list = document.createElement('select');
    list.name = name;
    fillList(list, boxId);
    row.insertCell(-1).appendChild(list);
}

function textCell(row, name, size) {
    var box = document.createElement('input');
    box.type = 'text';
    box.name = name;
    box.size = size;
    row.insertCell(-1).appendChild(box);
}

function yesNoCell(row, name) {
    var list = document.createElement('select');
    list.name = name;
    list.options.add(new Option('No', 'No'));
    list.options.add(new Option('Yes', 'Yes'));
    row.insertCell(-1).appendChild(list);
}

function colorRows(table) {
    for (var i = 1; i < table.rows.length; i++)
        table.rows[i].bgColor = i % 2 == 0 ? '#D1DDF1' : '#EFF3FB';
}

// Adds a row built by fill, with a Remove button; the last row stays, since the page reads
// at least one.
function addRow(tableId, fill) {
    var table = document.getElementById(tableId);
    var row = table.insertRow(-1);
    fill(row);
    var remove = document.createElement('input');
    remove.type = 'button';
    remove.value = 'Remove';
    remove.onclick = function () {
        if (table.rows.length > 2) {
            table.deleteRow(row.rowIndex);
            colorRows(table);
        }
    };
    row.insertCell(-1).appendChild(remove);
    colorRows(table);
}

// Tree, number of trees, GPS north, GPS east, project.
function addTreeRow() {
    addRow('treerows', function (row) {
        listCell(row, 'trees1', 'jstree');
        textCell(row, 'numtrees1', 5);
        textCell(row, 'TgpsN1', 12);
        textCell(row, 'TgpsE1', 12);
        listCell(row, 'Tproject1', 'jstproj');
    });
}

// Ownership, dimension, cultivated in the last 12 months, GPS north, GPS east, project, crops 1-4.
function addFieldRow() {
    addRow('fieldrows', function (row) {
        listCell(row, 'ownership1', 'jsown');
        textCell(row, 'dimension1', 6);
        yesNoCell(row, 'clast1');
        textCell(row, 'FgpsN1', 12);
        textCell(row, 'FgpsE1', 12);
        listCell(row, 'Fproject1', 'jsproj');
        listCell(row, 'C1-1', 'jscrop');
        listCell(row, 'C2-1', 'jscrop');
        listCell(row, 'C3-1', 'jscrop');
        listCell(row, 'C4-1', 'jscrop');
    });
}

if (document.getElementById('treerows')) addTreeRow();
if (document.getElementById('fieldrows')) addFieldRow();

// Asks the page method CheckId whether the ID or household number is already in the database.
function checkId() {
    var args = document.getElementById('txtid').value + '|' + document.getElementById('txthhnumber').value;
    var req = new XMLHttpRequest();
    req.open('POST', location.pathname + '/CheckId', true);
    req.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    req.onreadystatechange = function () {
        if (req.readyState != 4 || req.status != 200) return;
        var r = JSON.parse(req.responseText).d;
        var text = '';
        if (r == 'both') text = 'The ID number and the household number already exist in the database';
        if (r == 'id') text = 'The ID number already exists in the database';
        if (r == 'hh') text = 'The household number already exists in the database';
        document.getElementById('idwarning').innerHTML = text;
    };
    req.send(JSON.stringify({ args: args }));
}
